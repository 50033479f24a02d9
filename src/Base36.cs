/*
 * Encodes a non-negative 64-bit integer as text using the 30 characters in CharList, so the radix
 * is 30. Digits are produced least significant first onto a stack, with a dash after every fourth
 * digit. The leading group is then padded with '0' to four characters. For example, 30 becomes
 * "0010", and a five-digit value takes the form "000X-XXXX". Zero produces no digits and no
 * padding.
 */
using System;
using System.Collections.Generic;

public static class Base36
{
    // not vowels, numbers only! 
    private const string CharList = "0123456789BCDFGHJKLMNPQRSTVWXZ";


    /// <summary>
    /// Encode a number in Base X
    /// </summary>
    /// <param name="input">The value</param>
    /// <returns>The encoded string</returns>
    public static string Encode(Int64 input)
    {
        // Negative values are rejected because the modulo step would yield negative indices into
        // the digit array.
        if (input < 0) throw new ArgumentOutOfRangeException("input", input, "input cannot be negative");

        char[] digits = CharList.ToCharArray();
        var result = new Stack<char>();
        int digitCount = 0;
				// Starts true so that no dash is pushed before the first digit, when digitCount is
				// still 0.
				bool donedash = true;
        while (input != 0)
        {
					// A dash iteration consumes no input; it only marks that a full group of four
					// digits sits below it on the stack.
					if (digitCount%4==0 && !donedash)
					{
						result.Push('-');
						donedash=true;
					}
					else
					{
						donedash=false;
          	result.Push(digits[input%CharList.Length]);
          	input /= CharList.Length;
						digitCount++;
					}
        }
				// Pushed last, the padding zeros end up at the front after the stack is reversed.
				if (digitCount%4!=0)
				{
					int len = 4-(digitCount%4);
					for (int i=0;i<len;i++)
						result.Push('0');
				}
        return new string(result.ToArray());
    }
    
}
