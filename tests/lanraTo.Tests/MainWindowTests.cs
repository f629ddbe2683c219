using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using printClient;
using Raldator;
using Raldator.ClientLibUtils;
using Raldator.LibUtils;
using WebService;
using Xunit;

namespace lanraTo.Tests
{
  /// <summary>
  /// The main window loading a letter as Program hands it over: the mode and the logged-in web
  /// service in Program, the saved template in the user's config.
  /// </summary>
  public class MainWindowTests : IDisposable
  {
    private readonly string m_sFolder = Path.Combine(TestFolder.Root, Guid.NewGuid().ToString("N"));
    private WebServer m_Server;
    private Form2 m_Form;

    public void Dispose()
    {
      m_Form?.Close();
      m_Form?.Dispose();
      m_Server?.Stop();
      SetProgram("Mode", PostMode.NormalMode);
      SetProgram("WebServerAPI", null);
    }

    /// <summary>Program is internal to the client: its start-up state is set as Main sets it.</summary>
    private static void SetProgram(string _sMember, object _Value)
    {
      Type program = typeof(Form2).Assembly.GetType("printClient.Program");
      if(program.GetField(_sMember) != null)
        program.GetField(_sMember).SetValue(null, _Value);
      else
        program.GetProperty(_sMember).SetValue(null, _Value);
    }

    private FenveviaWebApiWrapper LoggedIn(string _sUser)
    {
      string sUrl;
      m_Server = WebServiceTests.StartServer(Path.Combine(m_sFolder, "outbox"), 0, out sUrl);
      FenveviaWebApiWrapper api = new FenveviaWebApiWrapper(ProductSettings.Feature.PrintClient, sUrl);
      Assert.True(api.Login(_sUser, _sUser + "123"));
      return api;
    }

    private Form2 Open(string _sLetter)
    {
      ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.PrintClient, true)["DefaultTemplate"] = "Blue Letterhead";
      ExpanderPanel.PanelList.Clear();  // as in a new process: no other window's panels
      m_Form = new Form2(new[] { _sLetter });  // shown, and so loaded, at once
      return m_Form;
    }

    [Fact]
    public void Load_AddressWithFewerLinesThanTheUsersMinimum_CannotBePosted()
    {
      // strict needs 3 address lines; this letter has 2 in the template's address box.
      SetProgram("WebServerAPI", LoggedIn("strict"));
      Form2 form = Open(TestPdf.Create(Path.Combine(m_sFolder, "two.pdf"), new[] { "Mr D Green", "Leeds LS1 1AA" }));
      Assert.Equal("Blue Letterhead", form.Controls.Find("cmbTemplates", true)[0].Text);
      Assert.False(form.Controls.Find("btnPrint", true)[0].Enabled);
    }

    [Fact]
    public void Load_QuickMode_SavedTemplateOfAnotherPaper_SaysNoTemplates()
    {
      SetProgram("Mode", PostMode.QuickMode);
      FenveviaClientTemplateInfo.Serialize(new FenveviaClientTemplateInfo { Title = "Blue Letterhead", Paper = FenveviaPaperInfo.FromName("A4") }, "default.tpi");
      string sLetter = TestPdf.Create(Path.Combine(m_sFolder, "landscape.pdf"), TestPdf.A4_HEIGHT, TestPdf.A4_WIDTH, new[] { "Mr B Jones" });

      // The message is modal: a timer on this thread answers it.
      bool bTold = false;
      using(Timer timer = new Timer { Interval = 200 })
      {
        timer.Tick += (_s, _e) =>
        {
          Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "No Templates Available");
          if(box != null)
          {
            bTold = true;
            box.Close();
          }
        };
        timer.Start();
        Form2 form = Open(sLetter);
        Assert.Empty(((ComboBox)form.Controls.Find("cmbTemplates", true)[0]).Items);
      }
      Assert.True(bTold);
    }
  }
}
