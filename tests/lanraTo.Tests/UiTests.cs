/*
 * Exercises WinForms helpers on controls built in the test itself. ExpanderPanel keeps its panels
 * in a static PanelList with a static scale ratio, so MakeStack resets both before building each
 * stack.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Raldator.ClientLibUtils;
using Xunit;

namespace lanraTo.Tests
{
  public class UiTests
  {
    /// <summary>
    /// The given heights are 100, 150 and 200. Only panel 1 gets true as the last Init argument,
    /// and the tests expect it to be hidden and left out of PanelList.
    /// </summary>
    private static ExpanderPanel[] MakeStack(Panel _Stack)
    {
      ExpanderPanel.PanelList.Clear();
      ExpanderPanel.m_ScaleRatio = 1;
      ExpanderPanel[] panels = new ExpanderPanel[3];
      for (int i = 0; i < 3; ++i)
      {
        panels[i] = new ExpanderPanel { Size = new Size(300, 400) };
        panels[i].Init(_Stack, "Panel" + i, () => "", "help " + i, 100 + 50 * i, i == 1);
        _Stack.Controls.Add(panels[i]);
      }
      return panels;
    }

    [Fact]
    public void ExpanderPanel_ExpandCollapsesOthers_AndReDrawStacksWithoutOverlap()
    {
      Panel stack = new Panel();
      ExpanderPanel[] p = MakeStack(stack);
      Assert.Equal(new[] { p[0], p[2] }, ExpanderPanel.PanelList);
      Assert.False(p[1].Visible);

      // Expanding one listed panel opens it to its given height and shrinks the other listed panel
      // to its 34-pixel header.
      p[2].Expand();
      Assert.Equal(34, p[0].Height);
      Assert.Equal(200, p[2].Height);
      p[0].Expand();
      Assert.Equal(100, p[0].Height);
      Assert.Equal(34, p[2].Height);

      // ReDraw stacks the listed panels down from the given point, each one starting at the
      // previous one's bottom.
      ExpanderPanel.ReDraw(new Point(0, 5));
      Assert.Equal(5, p[0].Top);
      Assert.Equal(p[0].Bottom, p[2].Top);
    }

    [Fact]
    public void ExpanderPanel_TitleAndDisabledHeader()
    {
      Panel stack = new Panel();
      ExpanderPanel[] p = MakeStack(stack);
      string sExtra = "";
      // The title function is read at each SetTitle call. An empty extra gives the bare title;
      // otherwise the title becomes 'Cost = extra'.
      p[0].Init(stack, "Cost", () => sExtra, "help", 150, false);
      p[0].SetTitle();
      Assert.Equal("Cost", p[0].Header.Text);
      sExtra = "£1.20";
      p[0].SetTitle();
      Assert.Equal("Cost = £1.20", p[0].Header.Text);

      // OnClick is protected, so reflection raises the header click. While disabled, the header
      // leaves the panel shut; once enabled, it toggles the panel open and then shut.
      MethodInfo onClick = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
      ClientUtils.EnableFormButton(p[2].Header, false);
      onClick.Invoke(p[2].Header, new object[] { EventArgs.Empty });
      Assert.Equal(34, p[2].Height);
      ClientUtils.EnableFormButton(p[2].Header, true);
      onClick.Invoke(p[2].Header, new object[] { EventArgs.Empty });
      Assert.Equal(200, p[2].Height);
      onClick.Invoke(p[2].Header, new object[] { EventArgs.Empty });
      Assert.Equal(34, p[2].Height);
    }

    [Fact]
    public void ErrorReport_CarryOn_ShowsContinue()
    {
      using(printClient.errorReport report = new printClient.errorReport("Error: test", true, true))
      {
        report.Show();  // its Load puts the localised button texts in
        Assert.Equal("Continue", report.Controls.Find("btnClose", true)[0].Text);
      }
    }

    [Fact]
    public void SetFormToolTips_SetsTheFilesTipsOnNestedControls()
    {
      string sFile = Path.Combine(TestFolder.Root, "tips.txt");
      // The file holds one control name and tip per line, split by a tab. The button is nested
      // inside a panel, and the unmatched name must not stop the lookup.
      File.WriteAllText(sFile, "btnPrint\tPost it\nnoSuchControl\tignored\n");
      Form form = new Form();
      Panel inner = new Panel();
      Button btn = new Button { Name = "btnPrint" };
      inner.Controls.Add(btn);
      form.Controls.Add(inner);

      ToolTip tips = ClientUtils.SetFormToolTips(form, sFile);
      Assert.Equal("Post it", tips.GetToolTip(btn));
    }
  }
}
