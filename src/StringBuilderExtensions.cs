using System.Text;

/// <summary>
/// Appends an integer digit by digit, without making a string, for texts rebuilt every frame.
/// </summary>
public static class StringBuilderExtensions
{
    public static StringBuilder Concat(this StringBuilder builder, int value)
    {
        return builder.Concat(value, 1);
    }

    /// <summary>Left-padded with zeros to at least padAmount digits; e.g. 5 with 2 gives 05.</summary>
    public static StringBuilder Concat(this StringBuilder builder, int value, int padAmount)
    {
        long number = value;
        if (number < 0)
        {
            builder.Append('-');
            number = -number;
        }
        int digits = 1;
        for (long rest = number / 10; rest > 0; rest /= 10)
        {
            digits++;
        }
        for (int i = digits; i < padAmount; i++)
        {
            builder.Append('0');
        }
        long divisor = 1;
        for (int i = 1; i < digits; i++)
        {
            divisor *= 10;
        }
        for (; divisor > 0; divisor /= 10)
        {
            builder.Append((char)('0' + number / divisor % 10));
        }
        return builder;
    }
}
