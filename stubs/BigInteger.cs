// Stand-in for the BigInteger class that the game's files use (a global class built from strings and
// whole numbers); the arithmetic is handed on to System.Numerics.BigInteger.
public class BigInteger
{
    readonly System.Numerics.BigInteger value;

    public BigInteger(long value) { this.value = value; }
    public BigInteger(string value) { this.value = System.Numerics.BigInteger.Parse(value); }
    BigInteger(System.Numerics.BigInteger value) { this.value = value; }

    public static implicit operator BigInteger(long value) => new BigInteger(value);

    public static BigInteger operator +(BigInteger a, BigInteger b) => new BigInteger(a.value + b.value);
    public static BigInteger operator -(BigInteger a, BigInteger b) => new BigInteger(a.value - b.value);
    public static BigInteger operator *(BigInteger a, BigInteger b) => new BigInteger(a.value * b.value);
    public static BigInteger operator /(BigInteger a, BigInteger b) => new BigInteger(a.value / b.value);
    public static bool operator <(BigInteger a, BigInteger b) => a.value < b.value;
    public static bool operator >(BigInteger a, BigInteger b) => a.value > b.value;
    public static bool operator <=(BigInteger a, BigInteger b) => a.value <= b.value;
    public static bool operator >=(BigInteger a, BigInteger b) => a.value >= b.value;

    public override string ToString() => value.ToString();
}
