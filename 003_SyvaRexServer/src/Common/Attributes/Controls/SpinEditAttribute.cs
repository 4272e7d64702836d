using System;

namespace SyvaRex.Server.Common.Attributes.Controls
{
	/// <summary>
	/// Used to define the minimum and maximum values and null input handling
	/// for the spin edit control
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
	public sealed class SpinEditAttribute : Attribute
	{
		private readonly int _MinValue;
		private readonly int _MaxValue;
		private readonly bool _AllowNullInput;

		/// <summary>
		/// With this overload MinValue is 0. Both overloads without the bool leave AllowNullInput
		/// false.
		/// </summary>
		public SpinEditAttribute(int maxValue)
		{
			_MaxValue = maxValue;
		}

		public SpinEditAttribute(int minValue, int maxValue)
		{
			_MinValue = minValue;
			_MaxValue = maxValue;
		}

		public SpinEditAttribute(int minValue, int maxValue, bool allowNullInput)
		{
			_MinValue = minValue;
			_MaxValue = maxValue;
			_AllowNullInput = allowNullInput;
		}

		public int MinValue
		{
			get { return _MinValue; }
		}

		public int MaxValue
		{
			get { return _MaxValue; }
		}

		public bool AllowNullInput
		{
			get { return _AllowNullInput; }
		}
	}
}
