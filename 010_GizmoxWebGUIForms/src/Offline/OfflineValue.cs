using System;
using System.Globalization;
using System.Text;

namespace Gizmox.WebGUI.Forms.Offline
{
	/// <summary>
	/// A value that the offline context writes into the client code.
	/// </summary>
	public abstract class OfflineValue
	{
		#region Methods

		/// <summary>
		/// Gets the value as client code.
		/// </summary>
		/// <param name="objContext">The context that writes the code</param>
		public abstract string ToCode(OfflineContext objContext);

		/// <summary>
		/// Gets a string as a client string literal.
		/// </summary>
		/// <param name="strValue">The string</param>
		private static string GetStringLiteral(string strValue)
		{
			StringBuilder objLiteral = new StringBuilder("\"");
			foreach (char chrValue in strValue)
			{
				switch (chrValue)
				{
					case '"': objLiteral.Append("\\\""); break;
					case '\\': objLiteral.Append("\\\\"); break;
					case '\n': objLiteral.Append("\\n"); break;
					case '\r': objLiteral.Append("\\r"); break;
					case '\t': objLiteral.Append("\\t"); break;
					default:
						if (chrValue < ' ' || chrValue == '\u2028' || chrValue == '\u2029')
						{
							objLiteral.AppendFormat("\\u{0:x4}", (int)chrValue);
						}
						else
						{
							objLiteral.Append(chrValue);
						}
						break;
				}
			}
			return objLiteral.Append('"').ToString();
		}

		#endregion

		#region Operators

		/// <summary>
		/// Converts a string to a client string literal.
		/// </summary>
		public static implicit operator OfflineValue(string strValue)
		{
			if (strValue == null)
			{
				return null;
			}
			return new OfflineExpression(GetStringLiteral(strValue));
		}

		/// <summary>
		/// Converts an integer to a client number.
		/// </summary>
		public static implicit operator OfflineValue(int intValue)
		{
			return new OfflineExpression(intValue.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Converts a long to a client number.
		/// </summary>
		public static implicit operator OfflineValue(long lngValue)
		{
			return new OfflineExpression(lngValue.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Converts a boolean to a client boolean.
		/// </summary>
		public static implicit operator OfflineValue(bool blnValue)
		{
			return new OfflineExpression(blnValue ? "true" : "false");
		}

		#endregion
	}
}
