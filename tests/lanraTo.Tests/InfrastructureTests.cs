/*
 * Checks that values written into the print client's config come back when the config is opened
 * again: the saved user name, the password stored in encrypted form, the posting mode and the
 * chosen template. The password must read back as something other than the plain text, yet decrypt
 * to it.
 */
using Raldator;
using Raldator.ClientLibUtils;
using Raldator.LibUtils;
using Xunit;

namespace lanraTo.Tests
{
  public class InfrastructureTests
  {
    [Fact]
    public void UserConfig_KeepsLoginModeAndTemplate_ForTheNextStart()
    {
      // As Login saves the user, the mode label saves the mode and the template combo the choice.
      FenveviaConfigSettings config = ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.PrintClient, true);
      config["username"] = "demo";
      config["password"] = EncryptDecrypt.Encrypt("demo123");
      config["Mode"] = "QuickMode";
      config["DefaultTemplate"] = "Blue Letterhead";

      FenveviaConfigSettings reread = ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.PrintClient, true);
      Assert.Equal("demo", reread["username"]);
      Assert.DoesNotContain("demo123", reread["password"]);
      Assert.Equal("demo123", EncryptDecrypt.Decrypt(reread["password"]));
      Assert.Equal("QuickMode", reread["Mode"]);
      Assert.Equal("Blue Letterhead", reread["DefaultTemplate"]);
      Assert.Equal("", reread["TraceFile"]);
    }
  }
}
