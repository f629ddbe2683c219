using System;

namespace Raldator.LibUtils
{
  /// <summary>
  /// A page whose size is none of the papers FenveviaPaperInfo knows.
  /// </summary>
  public class FenveviaUnsupportedPaperException : Exception
  {
    public FenveviaUnsupportedPaperException(string _sMsg) : base(_sMsg) { }
  }

  /// <summary>
  /// A page whose size differs from the paper it must match.
  /// </summary>
  public class FenveviaDifferentPaperException : Exception
  {
    public FenveviaDifferentPaperException(string _sMsg) : base(_sMsg) { }
  }

  /// <summary>
  /// A letter that could not be posted: the client's own checks or the web service's refusal,
  /// with the service's code and message, and whether the service lets the user post anyway.
  /// </summary>
  public class FenveviaPostLetterException : Exception
  {
    public enum ErrorCodes { Unknown, InvalidAddressLines, InvalidPostcode, AdditionalAddress, InvalidTemplate, NotLoggedIn, ServerError }

    public ErrorCodes Code { get; private set; }

    /// <summary>
    /// Further detail from the service, shown under the message.
    /// </summary>
    public string InnerMessage { get; private set; }

    public FenveviaPostLetterException(string _sMsg) : this(ErrorCodes.Unknown, _sMsg, "") { }

    public FenveviaPostLetterException(ErrorCodes _Code, string _sMsg, string _sInnerMessage, bool _bWarning = false) : base(_sMsg)
    {
      Code = _Code;
      InnerMessage = _sInnerMessage ?? "";
      Warning = _bWarning;
    }

    /// <summary>
    /// The service's word that this is a fault the user may choose to ignore and post anyway.
    /// </summary>
    public bool Warning { get; private set; }

    public string ToUserString()
    {
      return InnerMessage.Length == 0 ? Message : Message + " (" + InnerMessage + ")";
    }
  }
}
