using System;
using System.Windows.Forms;

namespace printClient
{
  public partial class Login : Form
  {
    public bool ExitApp { get; private set; }

    public Login(bool _bNewApi)
    {
      throw new NotImplementedException();
    }
  }
}
