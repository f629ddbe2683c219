namespace Raldator.LibUtils
{
  public static class DbaseUtils
  {
    /// <summary>
    /// The posting option bits, the same ones Form2 sends when it posts a letter.
    /// </summary>
    public enum PostingFlags { PF_FIRSTCLASS = 0x1, PF_COLOUR = 0x2, PF_SIMPLEX = 0x4 }

    /// <summary>
    /// The web service's client option bits; each set one hides a panel of the print client.
    /// </summary>
    public enum ClientOptionFlags { PCOF_HIDEINFOCOST = 0x1, PCOF_HIDEOPTIONS = 0x2, PCOF_HIDESPLIT = 0x4, PCOF_HIDEATTACHMENTS = 0x10 }
  }
}
