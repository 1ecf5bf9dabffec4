using System;

namespace Vulcan
{
    /// <summary>A FLOAT value: the number with its digit and decimal counts.</summary>
    public interface IFloat
    {
        double Value { get; }

        int Digits { get; }

        int Decimals { get; }
    }

    /// <summary>A DATE value.</summary>
    public interface IDate
    {
        DateTime Value { get; }

        int Year { get; }

        int Month { get; }

        int Day { get; }

        bool IsEmpty { get; }
    }
}
