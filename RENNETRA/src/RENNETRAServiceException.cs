/*
 * Exception carrying a server error code; its Message is the code's localized text, with any extra
 * detail added on a new line.
 */
using UnityEngine;

public class RENNETRAServiceException : System.Exception
{
	public RENNETRAServiceException(BCDXAPIServerErrorCodes code) : base()
	{
		ErrorCode = code;
	}

	public RENNETRAServiceException(BCDXAPIServerErrorCodes code, string additionMessage) : base()
	{
		ErrorCode = code;
		// The two-argument form wraps the detail in the bracket tags shown; the one-argument form
		// leaves it null.
		AdditionMessage = "[7f7f7f]" + additionMessage + "[-]";
	}

	public BCDXAPIServerErrorCodes ErrorCode { get; private set; }
	public string AdditionMessage { get; private set; }

	public override string Message
	{
		get
		{
			if(string.IsNullOrEmpty(AdditionMessage))
			{
				return BCDXAPIServerHelpers.ToLocalizedString(ErrorCode);
			}

			return BCDXAPIServerHelpers.ToLocalizedString(ErrorCode) + "\n" + AdditionMessage;
		}
	}
}
