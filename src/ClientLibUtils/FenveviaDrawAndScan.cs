using System;
using System.Drawing;
using System.Windows.Forms;
using Raldator.LibUtils;

namespace Raldator.ClientLibUtils
{
  /// <summary>
  /// The area dragged on the preview, in page millimetres, and the text inside it.
  /// The drag starts where the mouse is at Start and follows it until Stop.
  /// </summary>
  public class FenveviaDrawAndScan
  {
    private readonly FenveviaClientLetterInfo m_Letter;
    private readonly PictureBox m_Preview;
    private readonly SizeF m_szPageMm;
    private Point m_ptStart, m_ptEnd;
    private bool m_bTracking;

    public string ScannedText { get; private set; }

    public FenveviaDrawAndScan(string _sPdfFileName, PictureBox _Preview)
    {
      m_Preview = _Preview;
      m_Letter = new FenveviaClientLetterInfo(_sPdfFileName);
      m_Letter.LoadFromPdfFile(false, null);
      m_szPageMm = new SizeF(FenveviaPaperInfo.Pt2Mm(m_Letter.Paper.Width), FenveviaPaperInfo.Pt2Mm(m_Letter.Paper.Height));
      ScannedText = "";
    }

    public void Start()
    {
      m_ptStart = m_ptEnd = m_Preview.PointToClient(Control.MousePosition);
      m_bTracking = true;
      m_Preview.MouseMove += Preview_MouseMove;
      m_Preview.Paint += Preview_Paint;
      FenveviaTracer.Trace("() - at {0}", m_ptStart);
    }

    /// <summary>
    /// Ends the drag and reads the text inside the area on page 1.
    /// </summary>
    public void Stop()
    {
      Follow();
      m_bTracking = false;
      m_Preview.MouseMove -= Preview_MouseMove;
      m_Preview.Paint -= Preview_Paint;
      m_Preview.Invalidate();

      try
      {
        ScannedText = m_Letter.ReadFirstPage(GetRectangleMm(), 0).ToString(" ");
      }
      catch(Exception ex)
      {
        FenveviaTracer.Error(ex);
      }
      FenveviaTracer.Trace("() - '{0}' in {1}", ScannedText, GetCoordinatesText());
    }

    /// <summary>
    /// "left,top,width,height" in whole millimetres of the page.
    /// </summary>
    public string GetCoordinatesText()
    {
      Follow();
      Rectangle rc = GetRectangleMm();
      return string.Format("{0},{1},{2},{3}", rc.X, rc.Y, rc.Width, rc.Height);
    }

    // Form2's own MouseMove handler runs before ours, so the mouse is read here as well.
    private void Follow()
    {
      if(m_bTracking)
        m_ptEnd = m_Preview.PointToClient(Control.MousePosition);
    }

    private void Preview_MouseMove(object _Sender, MouseEventArgs _e)
    {
      m_ptEnd = _e.Location;
      m_Preview.Invalidate();
    }

    private void Preview_Paint(object _Sender, PaintEventArgs _e)
    {
      using(Pen pen = new Pen(Color.Red) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
        _e.Graphics.DrawRectangle(pen, Rectangle.FromLTRB(Math.Min(m_ptStart.X, m_ptEnd.X), Math.Min(m_ptStart.Y, m_ptEnd.Y),
          Math.Max(m_ptStart.X, m_ptEnd.X), Math.Max(m_ptStart.Y, m_ptEnd.Y)));
    }

    /// <summary>
    /// The dragged area mapped from the zoomed, centred image onto the page in millimetres.
    /// </summary>
    private Rectangle GetRectangleMm()
    {
      SizeF szImage = m_Preview.Image != null ? (SizeF)m_Preview.Image.Size : (SizeF)m_Preview.ClientSize;
      float fScale = Math.Min(m_Preview.ClientSize.Width / szImage.Width, m_Preview.ClientSize.Height / szImage.Height);
      float fOffsetX = (m_Preview.ClientSize.Width - szImage.Width * fScale) / 2;
      float fOffsetY = (m_Preview.ClientSize.Height - szImage.Height * fScale) / 2;
      Func<int, int> toMmX = x => (int)Math.Round(Math.Max(0, (x - fOffsetX) / fScale / szImage.Width * m_szPageMm.Width));
      Func<int, int> toMmY = y => (int)Math.Round(Math.Max(0, (y - fOffsetY) / fScale / szImage.Height * m_szPageMm.Height));
      int nLeft = toMmX(Math.Min(m_ptStart.X, m_ptEnd.X)), nRight = toMmX(Math.Max(m_ptStart.X, m_ptEnd.X));
      int nTop = toMmY(Math.Min(m_ptStart.Y, m_ptEnd.Y)), nBottom = toMmY(Math.Max(m_ptStart.Y, m_ptEnd.Y));
      return new Rectangle(nLeft, nTop, nRight - nLeft, nBottom - nTop);
    }
  }
}
