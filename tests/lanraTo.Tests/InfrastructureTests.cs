using System;
using System.Drawing;
using System.IO;
using Raldator.LibUtils;
using Xunit;

namespace lanraTo.Tests
{
  public class InfrastructureTests
  {
    [Fact]
    public void ConfigSettings_SaveOnSetAndReadBack_MissingKeyIsEmpty()
    {
      string sFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "lanraTo.config");
      FenveviaConfigSettings config = new FenveviaConfigSettings(sFile);
      config["Mode"] = "QuickMode";
      config["DefaultOptions"] = "True,False,True";

      FenveviaConfigSettings reread = new FenveviaConfigSettings(sFile);
      Assert.Equal("QuickMode", reread["Mode"]);
      Assert.Equal("True,False,True", reread["DefaultOptions"]);
      Assert.Equal("", reread["TraceFile"]);
    }

    [Theory]
    [InlineData("40", 40)]
    [InlineData(" 3 lines", 3)]
    [InlineData("0x28", 40)]
    [InlineData("-5", -5)]
    [InlineData("abc", 0)]
    [InlineData("", 0)]
    public void JsParseInt_ReadsLeadingNumber(string _sText, int _nExpected)
    {
      Assert.Equal(_nExpected, _sText.jsParseInt());
    }

    [Fact]
    public void MakeRectangle_ParsesFourNumbers_AndRejectsOthers()
    {
      Assert.Equal(new Rectangle(20, 50, 90, 40), "20, 50,90 ,40".MakeRectangle());
      Assert.ThrowsAny<FormatException>(() => "20,50,90".MakeRectangle());
      Assert.ThrowsAny<FormatException>(() => "a,b,c,d".MakeRectangle());
    }

    [Fact]
    public void IsTrue_And_FlagHelpers()
    {
      Assert.True("True".IsTrue());
      Assert.True("1".IsTrue());
      Assert.False("False".IsTrue());
      Assert.False(((string)null).IsTrue());

      int nFlags = 0.SetFlag(DbaseUtils.PostingFlags.PF_COLOUR).SetFlag(DbaseUtils.PostingFlags.PF_SIMPLEX);
      Assert.Equal(0x6, nFlags);
      Assert.True(0x28.HasFlag(DbaseUtils.ClientOptionFlags.PCOF_HIDEATTACHMENTS) == false);
      Assert.True(0x10.HasFlag(DbaseUtils.ClientOptionFlags.PCOF_HIDEATTACHMENTS));
      Assert.True(3.IsOdd());
      Assert.False(4.IsOdd());
    }
  }
}
