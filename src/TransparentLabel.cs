/*
 * Label that lets what lies beneath show through: it allows a transparent back color, turns off
 * double buffering and adds extended style bit 0x20.
 */
using System.Windows.Forms;
using System.Drawing;

namespace printClient
{

  public class TransparentLabel : System.Windows.Forms.Label
  {
    public TransparentLabel()
    {
      SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
      SetStyle(ControlStyles.SupportsTransparentBackColor, true);
      BackColor = Color.Transparent;
    }
    protected override CreateParams CreateParams
    {
      get
      {
        CreateParams cp = base.CreateParams;
        // The OR keeps every extended style the base Label sets and only adds this bit.
        cp.ExStyle |= 0x20;
        return cp;
      }
    }
  }

}
