/*
 * Defines value types that runtime code uses for floating numbers and dates, plus structs that
 * collect names from runtime arrays. __VOFloat wraps a double with digit and decimal counts, and
 * its arithmetic carries decimals forward. Its comparisons read the float delta from SetFloatDelta
 * on every call, so changing the delta changes later ==, <, > and >= results. __VODate wraps a
 * DateTime that its DateTime constructor and Value setter cut to midnight, and it uses
 * DateTime.MinValue as the empty date. Each of its day offsets, including ++ and --, goes through
 * Add or Subtract. _FIELDNAMES and _RDDLIST turn a runtime array, or an RDD's class chain, into an
 * array of names with a count.
 */
#pragma warning disable 1591

using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Vulcan;
using Vulcan.Internal;
using Vulcan.Runtime;
namespace Vulcan
{

/// <summary>
/// Results are computed from _value alone, and decimals follow fixed rules. + and - take the larger
/// decimals of the two operands. * adds them. / and % take State.Decimals. Conversions from float
/// or double take State.Decimals, and integer conversions take 0.
/// </summary>
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[DebuggerDisplay("{_value}", Type="FLOAT")]
public struct __VOFloat : IComparable, IFormattable, IConvertible, IFloat
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double _value;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int _decimals;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int _digits;
	public double ToDouble(IFormatProvider provider)
	{
	    return ((IConvertible) _value).ToDouble(provider); 
	}
	public string ToString(string? s, IFormatProvider? fp)
	{
	    return _value.ToString(s, fp); 
	}
	public  string ToString(IFormatProvider? provider) {
	    return ((IConvertible) _value).ToString(provider); 
	}
	/// <summary>
	/// This overload formats through Str1. The overloads that take a format or a provider format
	/// the raw double instead.
	/// </summary>
	public override string ToString() { 
		return VulcanRTFuncs.Functions.Str1(this); 
	}
	public string ToString(string? s)
	{
	    return _value.ToString(s); 
	}
	/// <summary>
	/// Decimals come from State.Decimals at the time of the call, not from either operand. With
	/// State.Decimals at 2, dividing 1 by 3 gives 0.333... with _decimals 2 and digits 0.
	/// </summary>
	public static __VOFloat operator /(__VOFloat f1, __VOFloat f2) {
		return new __VOFloat(f1._value / (double) f2, (Int32) State.Decimals);
	}
	public float ToSingle(IFormatProvider? provider) {
		return ((IConvertible) _value).ToSingle(provider); 
	}
	public byte ToByte(IFormatProvider? provider) { 
		return ((IConvertible) _value).ToByte(provider); 
	}
	public sbyte ToSByte(IFormatProvider? provider)
	{
	    return ((IConvertible) _value).ToSByte(provider); 
	}
	public int Digits {
		get { 
			return _digits; 
		}
		 set { 
		 	_digits = value; 
		}
}

	/// <summary>
	/// The difference is built with operator -, cast to double and rounded to 15 places. With a
	/// zero delta, any positive difference counts. Otherwise f1 must exceed f2 by at least the
	/// delta. With delta 0.001, 1.0005 &gt; 1.0 is false and == is true, while 1.002 &gt; 1.0 is
	/// true.
	/// </summary>
	public static Boolean operator >(__VOFloat f1, __VOFloat f2) {
		var nDiff = Math.Round((double)(f1 - f2), 15, MidpointRounding.AwayFromZero);
		return (double) VulcanRTFuncs.Functions.SetFloatDelta() == 0.0 ? nDiff > 0.0 : nDiff >= (double) VulcanRTFuncs.Functions.SetFloatDelta();
	}
	/// <summary>
	/// The decimals are read from State.Decimals when the conversion runs, so the same double can
	/// get different decimals at different times.
	/// </summary>
	public static implicit operator __VOFloat(float n) { 
		return new __VOFloat((double) n, (Int32) State.Decimals); 
	}
	public static implicit operator __VOFloat(double n) { 
		return new __VOFloat((double) n, (Int32) State.Decimals); 
	}
	/// <summary>
	/// Integer sources carry no fraction, so they get 0 decimals and 0 digits.
	/// </summary>
	public static implicit operator __VOFloat(byte n) { 
		return new __VOFloat((double) n, 0); 
	}
	public static implicit operator __VOFloat(sbyte n) { 
		return new __VOFloat((double) n, 0); 
	}
	public static implicit operator __VOFloat(Int16 n) { 
		return new __VOFloat((double) n, 0); 
	}
	public static implicit operator __VOFloat(UInt16 n) { 
		return new __VOFloat((double) n, 0); 
	}
	public static implicit operator __VOFloat(Int32 n) { 
		return new __VOFloat((double) n, 0); 
	}
	public static implicit operator __VOFloat(UInt32 n) { 
		return new __VOFloat((double) n, 0); 
	}
	public static implicit operator __VOFloat(Int64 n) { 
		return new __VOFloat((double) n, 0); 
	}
	public static implicit operator __VOFloat(UInt64 n) { 
		return new __VOFloat((double) n, 0); 
	}
	public static implicit operator double(__VOFloat n) { 
		return n._value; 
	}
	/// <summary>
	/// The old value becomes a float with State.Decimals and 1 is added to it. The result is then
	/// rebuilt with the original digits and decimals, so only _value changes: 2.5 with 1 decimal
	/// becomes 3.5 with 1 decimal.
	/// </summary>
	public static __VOFloat operator ++(__VOFloat val) {
		return new __VOFloat((double) ((__VOFloat) val._value + new __VOFloat(1.0, 0, 0)), val._digits, val._decimals);
	}
	public __VOFloat Subtract(__VOFloat n) {
		return new __VOFloat(_value - n._value, Math.Max(_decimals, n._decimals));
	}
	/// <summary>
	/// A float argument yields a new value through Subtract(__VOFloat). An integer argument is
	/// subtracted in place from this instance's _value, which keeps its decimals, and the instance
	/// is returned. Any other type throws a Base_Argument error.
	/// </summary>
	public __VOFloat Subtract(__Usual n) {
		if (n.IsFloat)
			return Subtract((__VOFloat) n);
		if (n.IsInteger)
			_value -= (Int32) n;
		else
			throw new Error(ErrorCode.Base_Argument, "n", StringResources.GetString("ArgNotNumeric"));
		return this;
	}
	public object ToType(Type conversionType, IFormatProvider? provider)
	{
	    return ((IConvertible) _value).ToType(conversionType, provider);
	}
	public static Boolean operator !=(__VOFloat f1, __VOFloat f2) { 
		return !f1.Equals(f2); 
	}
	public static __VOFloat operator -(__VOFloat f, __VOFloat n) { 
		return f.Subtract(n); 
	}
	public static __VOFloat operator -(__VOFloat f, __Usual n) { 
		return f.Subtract(n); 
	}
	/// <summary>
	/// The __Usual operand becomes a float with 0 decimals, so the result takes f's decimals
	/// through Math.Max. For example, 5 - 1.25 (2 decimals) gives 3.75 with 2 decimals.
	/// </summary>
	public static __VOFloat operator -(__Usual n, __VOFloat f) { 
		return new __VOFloat((double) n, 0).Subtract(f); 
	}
	/// <summary>
	/// Combines the delta-aware &gt; with Equals, so two values within the delta satisfy both &gt;=
	/// and &lt;=.
	/// </summary>
	public static Boolean operator >=(__VOFloat f1, __VOFloat f2) { 
		return f1 > f2 || f1 == f2; 
	}
	public static __VOFloat operator %(__VOFloat f1, __VOFloat f2) {
		return new __VOFloat(f1._value % (double) f2, (Int32) State.Decimals);
	}
	public static Boolean operator <=(__VOFloat f1, __VOFloat f2) { 
		return f1 < f2 || f1 == f2; 
	}
	public TypeCode GetTypeCode() { 
		return _value.GetTypeCode(); 
	}
	public static Boolean operator <(__VOFloat f1, __VOFloat f2)
	{
	    var nDelta = (double)VulcanRTFuncs.Functions.SetFloatDelta();
	    // The difference is rounded to 15 places as in operator > and Equals. With a nonzero delta,
	    // f1 counts as less only when f2 exceeds it by at least the delta, matching operator >.
	    var nDiff = Math.Round(f2._value - f1._value, 15, MidpointRounding.AwayFromZero);
	    return nDelta == 0 ? nDiff > 0.0 : nDiff >= nDelta;
	}
	public int Decimals {
		get { 
			return _decimals; 
		}
		 set { 
			_decimals = value; 
		}
}

	/// <summary>
	/// Only the sign changes; digits and decimals are copied from the operand.
	/// </summary>
	public static __VOFloat operator -(__VOFloat val) {
		return new __VOFloat(-1 * val._value, val._digits, val._decimals);
	}
	public Int64 ToInt64(IFormatProvider? provider) { 
		return ((IConvertible) _value).ToInt64(provider); 
	}
	public static __VOFloat operator +(__VOFloat val) {
		return val;
	}
	public int ToInt32(IFormatProvider? provider)
	{
	    return ((IConvertible) _value).ToInt32(provider); 
	}
	public char ToChar(IFormatProvider? provider) { 
		return ((IConvertible) _value).ToChar(provider); 
	}
	/// <summary>
	/// Compares the raw doubles with no delta, so it can order two values that == calls equal. The
	/// cast throws for null or for anything that is not a boxed __VOFloat.
	/// </summary>
	public int CompareTo(object? o) { 
		return _value.CompareTo(((__VOFloat) o!)._value); 
	}
	public static explicit operator byte(__VOFloat n) { 
		return (byte) n._value; 
	}
	public static explicit operator sbyte(__VOFloat n) { 
		return (sbyte) n._value; 
	}
	/// <summary>
	/// Under CompilerOptionVO11, Convert rounds to the nearest integer with ties to even and throws
	/// OverflowException when out of range. Otherwise the cast truncates toward zero: 3.5 gives 4
	/// against 3, and -2.5 gives -2 either way. The Int32 and Int64 conversions follow the same
	/// rule.
	/// </summary>
	public static explicit operator Int16(__VOFloat n) { 
	    return Vulcan.Runtime.State.CompilerOptionVO11 ? Convert.ToInt16(n._value) : (Int16)n._value;
	}
	public static explicit operator UInt16(__VOFloat n) { 
		return (UInt16) n._value; 
	}
	public static explicit operator Int32(__VOFloat n) { 
	    return Vulcan.Runtime.State.CompilerOptionVO11 ? Convert.ToInt32(n._value) : (Int32)n._value;
	}
	public static explicit operator UInt32(__VOFloat n) { 
		return (UInt32) n._value; 
	}
	public static explicit operator Int64(__VOFloat n) { 
	    return Vulcan.Runtime.State.CompilerOptionVO11 ? Convert.ToInt64(n._value) : (Int64)n._value;
	}
	public static explicit operator UInt64(__VOFloat n) { 
		return (UInt64) n._value; 
	}
	public static explicit operator float(__VOFloat n) { 
		return (float) n._value; 
	}
	public static explicit operator decimal(__VOFloat n) { 
		return (decimal) n._value; 
	}
	/// <summary>
	/// Only a boxed __VOFloat can be equal, so a boxed double with the same number returns false.
	/// </summary>
	public override Boolean Equals(Object? o) {
		if (o != null)
			if (o.GetType() == typeof(__VOFloat))
				return Equals((__VOFloat) o);
		return false;
	}
	/// <summary>
	/// The difference is rounded to 15 places. A zero delta then needs exact equality. Otherwise
	/// the absolute difference must be strictly below the delta. With delta 0.01, 1.00 and 1.01
	/// differ by exactly 0.01, so they are not equal, and &lt; holds because 0.01 &gt;= 0.01.
	/// </summary>
	public Boolean Equals(__VOFloat n)
	{
		double nDelta = (double) VulcanRTFuncs.Functions.SetFloatDelta();
		double nDiff = Math.Round((double) (this - n), 15, System.MidpointRounding.AwayFromZero);
		if (nDelta == 0.0) return nDiff == 0.0;
		else if (nDiff < 0.0) return Math.Abs(nDiff) < nDelta;
		else return nDiff < nDelta;
	}
	public override int GetHashCode() { 
		return _value.GetHashCode(); 
	}
	public double Value {
		get { 
			return _value; 
		}
		 set { 
			_value = value; 
		}
}

	/// <summary>
	/// Decimals add: 1.5 (1 decimal) times 2.25 (2 decimals) gives 3.375 with 3 decimals.
	/// </summary>
	public static __VOFloat operator *(__VOFloat f1, __VOFloat f2) {
		return new __VOFloat(f1._value * f2._value, f1._decimals + f2._decimals);
	}
	/// <summary>
	/// The second parameter sets _digits and the third sets _decimals. The two-argument overload
	/// below sets _digits to 0.
	/// </summary>
	public __VOFloat(double dvalue, int length, int decimals) {
		_value = dvalue;
		_digits = length;
		_decimals = decimals;
	}
	public __VOFloat(double dvalue, int decimals) {
		_value = dvalue;
		_digits = 0;
		_decimals = decimals;
	}
	public __VOFloat(DBFloat dbfl) {
		_value = dbfl.Value;
		_digits = dbfl.Digits;
		_decimals = dbfl.Decimals;
	}
	public static Boolean operator ==(__VOFloat f1, __VOFloat f2) { 
		return f1.Equals(f2); 
	}
	public DateTime ToDateTime(IFormatProvider? provider) { 
		return ((IConvertible) _value).ToDateTime(provider); 
	}
	/// <summary>
	/// Returns a new value with the larger decimals: 1.5 (1) + 2.25 (2) gives 3.75 with 2.
	/// </summary>
	public __VOFloat Add(__VOFloat n) {
		return new __VOFloat(_value + n._value, Math.Max(_decimals, n._decimals));
	}
	/// <summary>
	/// Follows the same rules as Subtract(__Usual): a float argument yields a new value, while an
	/// integer argument changes this instance in place and returns it.
	/// </summary>
	public __VOFloat Add(__Usual n)	{
		if (n.IsFloat)
			return Add((__VOFloat) n);
		if (n.IsInteger)
			_value += (Int32) n;
		else
			throw new Error(ErrorCode.Base_Argument, "n", StringResources.GetString("ArgNotNumeric"));
		return this;
	}
	public UInt16 ToUInt16(IFormatProvider? provider) { 
		return ((IConvertible) _value).ToUInt16(provider); 
	}
	public Int16 ToInt16(IFormatProvider? provider) { 
		return ((IConvertible) _value).ToInt16(provider); 
	}
	public decimal ToDecimal(IFormatProvider? provider) { 
		return ((IConvertible) _value).ToDecimal(provider); 
	}
	/// <summary>
	/// Mirrors ++ by subtracting 1 and keeping the operand's digits and decimals.
	/// </summary>
	public static __VOFloat operator --(__VOFloat val) {
		return new __VOFloat((double) ((__VOFloat) val._value - new __VOFloat(1.0, 0, 0)), val._digits, val._decimals);
	}
	public static __VOFloat operator +(__VOFloat f, __VOFloat n) { 
		return f.Add(n); 
	}
	public static __VOFloat operator +(__VOFloat f, __Usual n) { 
		return f.Add(n); 
	}
	/// <summary>
	/// The operands are swapped into f.Add, which is fine because addition is commutative. f is a
	/// by-value copy, so the integer path changes only that copy and not the caller's variable.
	/// </summary>
	public static __VOFloat operator +(__Usual n, __VOFloat f) { 
		return f.Add(n); 
	}
	public Boolean ToBoolean(IFormatProvider? provider)
	{
	    return ((IConvertible) _value).ToBoolean(provider); 
	}
	public UInt32 ToUInt32(IFormatProvider? provider) { 
		return ((IConvertible) _value).ToUInt32(provider); 
	}
	public UInt64 ToUInt64(IFormatProvider? provider) { 
		return ((IConvertible) _value).ToUInt64(provider); 
	}
}


/// <summary>
/// The stored DateTime is the date, and DateTime.MinValue means empty. IsEmpty tests for that
/// value, and Year, Month and Day report 0 for it rather than MinValue's parts.
/// </summary>
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[DebuggerDisplay("{ToString(),nq}", Type="DATE")]
public struct __VODate : IComparable, IFormattable, IConvertible, IDate
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private DateTime value;
	public double ToDouble(IFormatProvider? provider)
	{
	    return ((IConvertible) value).ToDouble(provider); 
	}
	public string ToString(string? s, IFormatProvider? fp)
	{
	    return value.ToString(s, fp); 
	}
	public string ToString(IFormatProvider? provider)
	{
	    return ((IConvertible) value).ToString(provider); 
	}
	/// <summary>
	/// This overload formats through DToC. The overloads that take a format or a provider format
	/// the raw DateTime.
	/// </summary>
	public override string ToString()
	{
	    return VulcanRTFuncs.Functions.DToC(this); 
	}
	public bool IsEmpty {
		get { 
			return value == DateTime.MinValue; 
		}
}

	public float ToSingle(IFormatProvider? provider) {
		return ((IConvertible) value).ToSingle(provider); 
	}
	public byte ToByte(IFormatProvider? provider) { 
		return ((IConvertible) value).ToByte(provider); 
	}
	public sbyte ToSByte(IFormatProvider? provider)
	{
	    return ((IConvertible) value).ToSByte(provider); 
	}
	public static Boolean operator >(__VODate d, __VODate d2) {
		return d.value > d2.value;
	}
	public static implicit operator DateTime(__VODate v) { 
		return v.value; 
	}
	public static __VODate operator ++(__VODate d) {
		return d.Add(1);
	}
	/// <summary>
	/// Ignores the instance it is called on and returns a new date built from v, with the time of
	/// day removed.
	/// </summary>
	public __VODate FromDateTime(DateTime v)
	{
	    return new __VODate(v);
	}
	public __VODate Subtract(int days) {
		return new __VODate(value - TimeSpan.FromDays(days));
	}
	public __VODate Subtract(long days) {
		return new __VODate(value - TimeSpan.FromDays(days));
	}
	/// <summary>
	/// The constructor drops the time of day after subtracting. Subtract(1.5) from midnight on the
	/// 10th lands at noon on the 8th and becomes the 8th, two days back, while Add(1.5) moves one
	/// day forward.
	/// </summary>
	public __VODate Subtract(double days) {
		return new __VODate(value - TimeSpan.FromDays(days));
	}
	public __VODate Subtract(UInt32 days) {
		return new __VODate(value - TimeSpan.FromDays(days));
	}
	public __VODate Subtract(UInt64 days) {
		return new __VODate(value - TimeSpan.FromDays(days));
	}
	public __VODate Subtract(System.TimeSpan ts) {
		return new __VODate(value - ts);
	}
	/// <summary>
	/// A long subtracts whole days and a float subtracts fractional days as described above. A date
	/// returns the day count between the two dates, wrapped in __Usual, so the result is a date for
	/// numbers and a number for dates. Any other type throws a Base_Argument error.
	/// </summary>
	public __Usual Subtract(__Usual days) {
		if (days.IsLong)
			return (__Usual) Subtract((Int32) days);
		if (days.IsFloat) 
			return (__Usual) Subtract((double) days);
		if (days.IsDate) 
			return (__Usual) Subtract((__VODate) days);
		throw new Error(ErrorCode.Base_Argument, "days", StringResources.GetString("Date_Subtract"));
	}
	/// <summary>
	/// Returns the whole-day span, positive when this date is later; the 10th minus the 3rd of the
	/// same month gives 7. Days drops any leftover time toward zero.
	/// </summary>
	public int Subtract(__VODate d) {
		return (this.value - d.value).Days;
	}
	public object ToType(Type conversionType, IFormatProvider? provider)
	{
	    return ((IConvertible) value).ToType(conversionType, provider); 
	}
	public static Boolean operator !=(__VODate d, __VODate d2) {
		return d.value != d2.value;
	}
	public static __VODate operator -(__VODate d, int days) {
		return d.Subtract(days);
	}
	public static __VODate operator -(__VODate d, double days) {
		return d.Subtract(days);
	}
	public static __VODate operator -(__VODate d, UInt32 days) { 
		return d.Subtract(days); 
	}
	public static __VODate operator -(__VODate d, long days) {
		return d.Subtract(days);
	}
	public static __VODate operator -(__VODate d, UInt64 days) { 
		return d.Subtract(days); 
	}
	public static __VODate operator -(__VODate d, System.TimeSpan ts) {
		return d.Subtract(ts);
	}
	public static __VODate operator -(__VODate d, __Usual days) {
		return (__VODate) d.Subtract(days);
	}
	public static int operator -(__VODate d, __VODate d2)
	{
	    return d.Subtract(d2);
	}
	public static __VODate NullDate() { 
		return (__VODate) DateTime.MinValue; 
	}
	public static Boolean operator >=(__VODate d, __VODate d2) {
		return d.value >= d2.value;
	}
	public static Boolean operator <=(__VODate d, __VODate d2) {
		return d.value <= d2.value;
	}
	public TypeCode GetTypeCode() { 
		return value.GetTypeCode(); 
	}
	public static Boolean operator <(__VODate d, __VODate d2) {
		return d.value < d2.value;
	}
	public Int64 ToInt64(IFormatProvider? provider)
	{
	    return ((IConvertible) value).ToInt64(provider); 
	}
	public int ToInt32(IFormatProvider? provider)
	{
	    return ((IConvertible) value).ToInt32(provider); 
	}
	public int Year {
		get { 
			return value == DateTime.MinValue ? 0 : value.Year; 
		}
}

	public char ToChar(IFormatProvider? provider) { 
		return ((IConvertible) value).ToChar(provider); 
	}
	public int CompareTo(object? o) { 
		return value.CompareTo(((__VODate) o!).value); 
	}
	public static explicit operator __VODate(DateTime v) { 
		return new __VODate(v); 
	}
	/// <summary>
	/// Counts days from 1901-01-01 and adds 2415386, so 1901-01-01 maps to 2415386 and 1901-01-02
	/// to 2415387.
	/// </summary>
	public static explicit operator UInt32(__VODate v) {
		return (UInt32) ((v.value - new DateTime(1901, 1, 1)).Days + 2415386);
	}
	/// <summary>
	/// Only numbers from 2415386 to 4606840 inclusive convert, by taking off the base and adding
	/// that many days to 1901-01-01, so 2415387 round-trips to 1901-01-02. Other numbers give
	/// default(__VODate), whose value is DateTime.MinValue, the empty date.
	/// </summary>
	public static explicit operator __VODate(UInt32 v) {
		if (v >= 2415386 && v <= 4606840)
		{
			v -= 2415386;
			return new __VODate(new DateTime(1901, 1, 1) + new TimeSpan((int)v, 0, 0, 0));
		}
		return default(__VODate);
	}
	/// <summary>
	/// Accepts a boxed DateTime or __VODate and compares exactly. A DateTime carrying a time of day
	/// therefore never equals a date built from its calendar day.
	/// </summary>
	public override Boolean Equals(Object? o) {
		if (o != null)
		{
			if (o.GetType() == typeof(DateTime))
				return this.value == (DateTime) o;
			if (o.GetType() == typeof(__VODate))
				return this.value == ((__VODate) o).value;
		}
		return false;
	}
	public Boolean Equals(__VODate o)
	{
	    return o.value == value;
	}
	public override int GetHashCode() { 
		return value.GetHashCode(); 
	}
	/// <summary>
	/// The setter keeps only the date part, so assigning 15:30 on some day stores midnight of that
	/// day.
	/// </summary>
	public DateTime Value {
		get { 
			return this.value;
		}
		 set { 
			this.value = value.Date;
		}
}

	public __VODate(DateTime d) {
		value = d.Date;
	}
	/// <summary>
	/// An invalid year, month or day, such as month 13, makes DateTime throw. The inner finally
	/// runs ExitBeginSequence first, and the outer catch then stores the empty date, so the caller
	/// never sees the exception.
	/// </summary>
	public __VODate(int year, int month, int day) {
		try { 
			CompilerServices.EnterBeginSequence(); 
			try {
				value = new DateTime(year, month, day);
			} finally {
				CompilerServices.ExitBeginSequence();
			}
		} catch  {
			value = DateTime.MinValue;
		}
	}
	/// <summary>
	/// Uses the same catch as the constructor above, but .Date is not applied, so any time of day
	/// in the ticks is kept. Ticks outside DateTime's range give the empty date.
	/// </summary>
	public __VODate(long ticks) {
		try { 
			CompilerServices.EnterBeginSequence(); 
			try {
				value = new DateTime(ticks);
			} finally {
				CompilerServices.ExitBeginSequence();
			}
		} catch  {
			value = DateTime.MinValue;
		}
	}
	public static Boolean operator ==(__VODate d, __VODate d2) {
		return d.value == d2.value;
	}
	public DateTime ToDateTime(IFormatProvider? provider)
	{
	    return ((IConvertible) value).ToDateTime(provider); 
	}
	public DateTime ToDateTime() { 
		return value; 
	}
	public __VODate Add(int days) {
		return new __VODate(value + TimeSpan.FromDays(days));
	}
	public __VODate Add(long days) {
		return new __VODate(value + TimeSpan.FromDays(days));
	}
	public __VODate Add(double days) {
		return new __VODate(value + TimeSpan.FromDays(days));
	}
	public __VODate Add(UInt32 days) {
		return new __VODate(value + TimeSpan.FromDays(days));
	}
	public __VODate Add(UInt64 days) {
		return new __VODate(value + TimeSpan.FromDays(days));
	}
	public __VODate Add(TimeSpan ts) {
		return new __VODate(value + ts);
	}
	/// <summary>
	/// Accepts only long and float arguments; a date argument throws here, unlike in
	/// Subtract(__Usual).
	/// </summary>
	public __VODate Add(__Usual days) {
		if (days.IsLong)
			return Add((Int32) days);
		if (days.IsFloat)
			return Add((double) days);
		throw new Error(ErrorCode.Base_Argument, "days", StringResources.GetString("Date_Add"));
	}
	public UInt16 ToUInt16(IFormatProvider? provider) {
		return ((IConvertible) value).ToUInt16(provider); 
	}
	public Int16 ToInt16(IFormatProvider? provider) {
		return ((IConvertible) value).ToInt16(provider); 
	}
	public decimal ToDecimal(IFormatProvider? provider) { 
		return ((IConvertible) value).ToDecimal(provider); 
	}
	public int Month {
		get { 
			return value == DateTime.MinValue ? 0 : value.Month; 
		}
}

	public static __VODate operator --(__VODate d) {
		return d.Subtract(1);
	}
	public static __VODate operator +(__VODate d, int days) {
		return d.Add(days);
	}
	public static __VODate operator +(__VODate d, double days) {
		return d.Add(days);
	}
	public static __VODate operator +(__VODate d, UInt32 days) { 
		return d.Add(days); 
	}
	public static __VODate operator +(__VODate d, long days) {
		return d.Add(days);
	}
	public static __VODate operator +(__VODate d, UInt64 days) { 
		return d.Add(days); 
	}
	public static __VODate operator +(__VODate d, System.TimeSpan ts) {
		return d.Add(ts);
	}
	public static __VODate operator +(__VODate d, __Usual days) {
		return d.Add(days);
	}
	public Boolean ToBoolean(IFormatProvider? provider)
	{
	    return ((IConvertible) value).ToBoolean(provider); 
	}
	public UInt32 ToUInt32(IFormatProvider? provider) { 
		return ((IConvertible) value).ToUInt32(provider); 
	}
	public UInt64 ToUInt64(IFormatProvider? provider) { 
		return ((IConvertible) value).ToUInt64(provider); 
	}
	public int Day {
		get { 
			return value == DateTime.MinValue ? 0 : value.Day; 
		}
}

}

/// <summary>
/// Holds field names upper-cased with the invariant culture, and uiFieldCount reports how many
/// there are.
/// </summary>
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
public struct _FIELDNAMES
{
	public String[] lpbName;
	/// <summary>
	/// For a flat array, name i is element i. For a multidimensional array, name i is column 0 of
	/// row i. The count is aStru.Length.
	/// </summary>
	public _FIELDNAMES(__Array aStru, bool isMultiDim)
	{
		var nFields = aStru.Length;
		lpbName = new String[nFields];
		for (var no = 1; no <= nFields; no++)
			if (!isMultiDim)
				lpbName[no - 1] = ((String) aStru.__GetElement(no - 1))!.ToUpperInvariant();
			else
				lpbName[no - 1] = ((String) aStru.__GetElement(new int[] { no - 1, 0 }))!.ToUpperInvariant();
	}
	public UInt32 uiFieldCount => (UInt32) lpbName.Length;
}

[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
public struct _RDDLIST
{
	public string[] atomRddName;
	/// <summary>
	/// Walks from the runtime type of rdd up to RDDBase, stopping before RDDBase itself. DBF is
	/// recorded as CAVODBF. Self, WorkArea, Table and TableIndex are skipped, and every other class
	/// is recorded by name, with case-sensitive comparisons. Reversing the list puts the class
	/// nearest RDDBase first: a class A derived from DBF, which derives from RDDBase, gives
	/// [CAVODBF, A]. A plain RDDBase gives an empty list.
	/// </summary>
	public _RDDLIST(Vulcan.RDD.RDDBase rdd)
	{
		var aNames = new System.Collections.ArrayList();
		var rddType = rdd.GetType();
			String cTypeName = "";
			while (rddType != typeof(Vulcan.RDD.RDDBase))
			{
			    cTypeName = rddType!.Name;
			    if (cTypeName == "DBF")
			        aNames.Add("CAVODBF");
			    else if (cTypeName != "Self" && cTypeName != "WorkArea" && cTypeName != "Table" && cTypeName != "TableIndex")
			        aNames.Add(rddType.Name);
				rddType = rddType.BaseType;
			}
		aNames.Reverse();
		atomRddName = (string[]) aNames.ToArray(typeof(string))!;
	}
	/// <summary>
	/// Upper-cases each element with the invariant culture and keeps them in array order.
	/// </summary>
	public _RDDLIST(__Array aStru) {
		var nRdds = aStru.Length;
		atomRddName = new String[nRdds];
		for (var no = 1; no <= nRdds; no++)
			atomRddName[no - 1] = ((String) aStru.__GetElement(no - 1))!.ToUpperInvariant();
	}
	public UInt32 uiRddCount => (UInt32) atomRddName.Length;
}

#pragma warning restore 1591
}
