/*
 * Builds a "(ddd) ddd-dddd" number as digits are typed. Non-digits return '\0'. Each digit is
 * appended according to the current text length, with the brackets, space and dash added at fixed
 * positions and the caret moved past what was added.
 */
using System;
using UnityEngine;


namespace TMPro
{
    [Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");

            if (ch < '0' || ch > '9')
                return '\0';

            int length = text.Length;
            
            // Every pass sets pos, but only the pass where i equals the length appends, so the
            // result comes from the case for the current length. For example, at length 3, "(55"
            // plus 5 becomes "(555) " with pos 6.
            for (int i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    // The first digit replaces the empty text with "(" and the digit, so typing 5
                    // gives "(5" and pos 2.
                    case 0:
                        if (i == length)
                            text = "(" + ch;
                        
                        pos = 2;
                        break;
                    case 1:
                        if (i == length)
                            text += ch;

                        pos = 2;
                        break;
                    case 2:
                        if (i == length)
                            text += ch;
                        
                        pos = 3;
                        break;
                    case 3:
                        if (i == length)
                            text += ch + ") ";

                        pos = 6;
                        break;
                    // Lengths 1, 4, 5 and 9 never result from the appends here, only from text
                    // changed elsewhere, such as by deleting. These cases add the missing
                    // separator, e.g. "(555" plus 1 becomes "(555) 1".
                    case 4:
                        if (i == length)
                            text += ") " + ch;

                        pos = 7;
                        break;
                    case 5:
                        if (i == length)
                            text += " " + ch;

                        pos = 7;
                        break;
                    case 6:
                        if (i == length)
                            text += ch;

                        pos = 7;
                        break;
                    case 7:
                        if (i == length)
                            text += ch;

                        pos = 8;
                        break;
                    case 8:
                        if (i == length)
                            text += ch + "-";

                        pos = 10;
                        break;
                    case 9:
                        if (i == length)
                            text += "-" + ch;

                        pos = 11;
                        break;
                    case 10:
                        if (i == length)
                            text += ch;

                        pos = 11;
                        break;
                    case 11:
                        if (i == length)
                            text += ch;

                        pos = 12;
                        break;
                    case 12:
                        if (i == length)
                            text += ch;

                        pos = 13;
                        break;
                    // At length 14 the number is complete and no case matches, so the text stays
                    // unchanged and pos keeps the 14 set on the previous pass.
                    case 13:
                        if (i == length)
                            text += ch;

                        pos = 14;
                        break;
                }
            }

            return ch;
        }
    }
}
