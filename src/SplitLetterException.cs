/*
 * Exception type carrying only a message, passed straight to Exception.
 */
using System;
using Raldator.LibUtils;


namespace printClient
{
  public class SplitLetterException : Exception
  {
    public SplitLetterException( string _sMsg)
      : base(_sMsg)
    {
    }
  }
}
