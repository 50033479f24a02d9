/*
 * Appends numbers to a StringBuilder digit by digit, without building an intermediate string.
 * Every overload funnels into the uint writer, which reserves the padded width with the pad
 * character and then overwrites the trailing positions with digits from right to left. Signed
 * values write a minus sign and then their magnitude. Floats are rounded to a set number of
 * decimals and written as integer part, point and zero-padded fraction. Defaults are base 10, no
 * padding, pad character '0' and five decimals.
 */
using System;
using System.Text;

namespace StringLeakTest
{
	public static class StringBuilderExtensions
	{
		/// <summary>
		/// The digit table covers bases 2 through 16.
		/// </summary>
		private static readonly char[] ms_digits = {
			'0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 
			'A', 'B', 'C', 'D', 'E', 'F'
		};
		private static readonly uint ms_default_decimal_places = 5;
		private static readonly char ms_default_pad_char = '0';

		public static StringBuilder Concat(this StringBuilder string_builder, uint uint_val, uint pad_amount, char pad_char, uint base_val) {
			uint num_of_digits = 0;
			uint copy_of_uint_val = uint_val;
			// The do/while gives zero one digit.
			do {
				copy_of_uint_val /= base_val;
				++num_of_digits;
			} while (copy_of_uint_val > 0);
			// Width is the larger of the padding and the digit count. For 42 with pad 5 it appends
			// '00000', then the digits fill the last two places, giving '00042'.
			string_builder.Append(pad_char, (int)Math.Max(pad_amount, num_of_digits));
			int i = string_builder.Length;
			while (num_of_digits > 0) {
				--i;
				string_builder[i] = ms_digits[uint_val % base_val];
				uint_val /= base_val;
				--num_of_digits;
			}
			return string_builder;
		}

		public static StringBuilder Concat(this StringBuilder string_builder, uint uint_val) {
			string_builder.Concat(uint_val, 0, ms_default_pad_char, 10);
			return string_builder;
		}

		public static StringBuilder Concat(this StringBuilder string_builder, uint uint_val, uint pad_amount) {
			string_builder.Concat(uint_val, pad_amount, ms_default_pad_char, 10);
			return string_builder;
		}

		public static StringBuilder Concat(this StringBuilder string_builder, uint uint_val, uint pad_amount, char pad_char) {
			string_builder.Concat(uint_val, pad_amount, pad_char, 10);
			return string_builder;
		}

		public static StringBuilder Concat(this StringBuilder string_builder, int int_val, uint pad_amount, char pad_char, uint base_val) {
			if (int_val < 0) {
				string_builder.Append('-');
				// (-1 - int_val) + 1 equals -int_val. For int.MinValue the unchecked wrap and cast
				// yield 2147483648, its true magnitude.
				uint uint_val = unchecked((uint)(((-1 - int_val) + 1)));
				// Padding counts digits only, so the sign precedes it: -7 with pad 3 prints
				// '-007'.
				string_builder.Concat(uint_val, pad_amount, pad_char, base_val);
			} else {
				string_builder.Concat((uint)int_val, pad_amount, pad_char, base_val);
			}
			return string_builder;
		}

		public static StringBuilder Concat(this StringBuilder string_builder, int int_val) {
			string_builder.Concat(int_val, 0, ms_default_pad_char, 10);
			return string_builder;
		}

		public static StringBuilder Concat(this StringBuilder string_builder, int int_val, uint pad_amount) {
			string_builder.Concat(int_val, pad_amount, ms_default_pad_char, 10);
			return string_builder;
		}

		public static StringBuilder Concat(this StringBuilder string_builder, int int_val, uint pad_amount, char pad_char) {
			string_builder.Concat(int_val, pad_amount, pad_char, 10);
			return string_builder;
		}

		public static StringBuilder Concat(this StringBuilder string_builder, float float_val, uint decimal_places, uint pad_amount, char pad_char) {
			if (decimal_places == 0) {
				int int_val;
				if (float_val >= 0) {
					// With no decimals it rounds half away from zero: 2.5 gives 3 and -2.5 gives
					// -3.
					int_val = (int)(float_val + 0.5f);
				} else {
					int_val = (int)(float_val - 0.5f);
				}
				string_builder.Concat(int_val, pad_amount, pad_char, 10);
			} else {
				// Truncates toward zero, so -0.5 gives integer part 0; its minus sign is added below.
				int i_part = (int)float_val;
				uint frac_digits = decimal_places;
				// shift first digit
				float remainder = Math.Abs(float_val - i_part);
				// Scales the fraction by 10^decimals. For 0.456 with 2 decimals this gives 45.6,
				// then 46.1 after adding 0.5 for rounding, written as 46.
				do {
					remainder *= 10.0f;
					decimal_places -= 1;
				} while (decimal_places > 0);
				remainder += 0.5f;
				// Rounding up to 10^decimals carries into the integer part: 1.996 with 2 decimals
				// prints "2.00".
				bool carry = remainder >= Math.Pow(10, frac_digits);
				if (carry) i_part += float_val < 0 ? -1 : 1;
				if (float_val < 0 && i_part == 0) string_builder.Append('-');
				string_builder.Concat(i_part, pad_amount, pad_char, 10);
				string_builder.Append('.');
				// Pads the fraction to frac_digits with leading zeros: 0.05 with 2 decimals prints "05".
				string_builder.Concat(carry ? 0 : (uint)remainder, frac_digits, '0', 10);
			}
			return string_builder;
		}

		public static StringBuilder Concat(this StringBuilder string_builder, float float_val) {
			string_builder.Concat(float_val, ms_default_decimal_places, 0, ms_default_pad_char);
			return string_builder;
		}

		public static StringBuilder Concat(this StringBuilder string_builder, float float_val, uint decimal_places) {
			string_builder.Concat(float_val, decimal_places, 0, ms_default_pad_char);
			return string_builder;
		}

		public static StringBuilder Concat(this StringBuilder string_builder, float float_val, uint decimal_places, uint pad_amount) {
			string_builder.Concat(float_val, decimal_places, pad_amount, ms_default_pad_char);
			return string_builder;
		}
	}
}
