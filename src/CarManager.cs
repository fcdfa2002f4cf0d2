using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Traffic. Every timeToCar seconds a free car from the pool is sent down a random line; CarMover
/// gives it back through RemoveFromList once it has driven offDistance.
/// </summary>
public class CarManager : MonoBehaviour
{
    public Transform[] lines; //one start point a line

    public List<CarMover> offCars = new List<CarMover>();
    List<CarMover>[] lineCars;

    public float timeToCar = 2;
    float timer;

    void Awake()
    {
        lineCars = new List<CarMover>[lines.Length];
        for (int i = 0; i < lines.Length; i++)
        {
            lineCars[i] = new List<CarMover>();
        }
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer > timeToCar && offCars.Count > 0)
        {
            timer = 0;
            int line = Random.Range(0, lines.Length);
            CarMover car = offCars[offCars.Count - 1];
            offCars.Remove(car);
            lineCars[line].Add(car);
            car.Spavn(lines[line], line);
        }
    }

    public void RemoveFromList(CarMover car, int line)
    {
        lineCars[line].Remove(car);
        offCars.Add(car);
    }
}
