/*
 * Maps a content alignment string to Silverlight text, horizontal and vertical alignment values by
 * searching it for the words Left, Right, Top and Bottom, and falls back to Center when none is
 * found.
 */
using System;
using Gizmox.WebGUI.Silverlight.Controls;
using System.Windows;

namespace Gizmox.WebGUI.Silverlight.Communication.Convertors
{
    public class AlignmentConvertor
    {
        /// <summary>
        /// Converts the content alignment string to TextAlignment
        /// </summary>
        /// <param name="strContentAlignment">The string.</param>
        /// <returns></returns>
        public static TextAlignment ConvertToTextAlignment(string strContentAlignment){
             // Contains is case-sensitive and ordinal, and a null string throws. Left is tested
             // before Right, so a string holding both gives Left; for example "TopLeft" gives Left
             // here and Top in ConvertToVerticalAlignment.
             if (strContentAlignment.Contains("Left"))
             {
                 return TextAlignment.Left;
             }
             else if(strContentAlignment.Contains("Right")){
                 return TextAlignment.Right;
             }
             else{
                 // Any string without Left or Right, such as "MiddleCenter" or an empty string,
                 // gives Center.
                 return TextAlignment.Center;
             }
        }

        /// <summary>
        /// Converts the content alignment string to HorizontalAlignment
        /// </summary>
        /// <param name="strContentAlignment">The string.</param>
        /// <returns></returns>
        public static System.Windows.HorizontalAlignment ConvertToHorizontalAlignment(string strContentAlignment)
        {
            if (strContentAlignment.Contains("Left"))
            {
                return System.Windows.HorizontalAlignment.Left;
            }
            else if (strContentAlignment.Contains("Right"))
            {
                return System.Windows.HorizontalAlignment.Right;
            }
            else
            {
                return System.Windows.HorizontalAlignment.Center;
            }
        }
        /// <summary>
        /// Converts the content alignment string to VerticalAlignment
        /// </summary>
        /// <param name="strContentAlignment">The string.</param>
        /// <returns></returns>
        public static System.Windows.VerticalAlignment ConvertToVerticalAlignment(string strContentAlignment)
        {
            // Only Top and Bottom are checked, so the horizontal part of the string is ignored,
            // and Top wins when both appear.
            if (strContentAlignment.Contains("Top"))
            {
                return VerticalAlignment.Top;
            }
            else if (strContentAlignment.Contains("Bottom"))
            {
                return VerticalAlignment.Bottom ;
            }
            else
            {
                return VerticalAlignment.Center;
            }
        }
    }
}
