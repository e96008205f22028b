/*
 * Accepts only digits 0–9, appending each to the end of the text and moving the caret on by one;
 * any other character returns '\0'.
 */
using System;
using UnityEngine;


namespace TMPro
{
    [Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        public override char Validate(ref string text, ref int pos, char ch)
        {
            if (ch >= '0' && ch <= '9')
            {
                text += ch;
                pos += 1;
                return ch;
            }

            return '\0';
        }
    }
}
