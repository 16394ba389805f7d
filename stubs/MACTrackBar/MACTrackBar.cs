// Stand-in for the MACTrackBar slider control (EConTech.Windows.MACUI): draws a track line and
// a thumb, moves Value when clicked or dragged with the mouse, and raises ValueChanged.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EConTech.Windows.MACUI
{
    /// <summary>
    /// Value is clamped to Minimum..Maximum, and only a real change repaints and raises
    /// ValueChanged; setting Minimum or Maximum re-clamps Value through that setter. The thumb's
    /// centre moves in proportion to Value along a track inset by half the thumb size at each end,
    /// with Maximum at the top when vertical. A left press captures the mouse, and press, drag and
    /// release each map the pointer back to the nearest value by the inverse scale. Tick, text and
    /// indent settings are only stored: painting draws just the track line and the bordered thumb,
    /// ControlDark when disabled.
    /// </summary>
    public delegate void ValueChangedHandler(object sender, decimal value);

    public class MACTrackBar : Control
    {
        public event ValueChangedHandler ValueChanged;

        private int m_nValue = 0;
        private int m_nMinimum = 0;
        private int m_nMaximum = 10;
        private Orientation m_eOrientation = Orientation.Horizontal;
        private Size m_szTrackerSize = new Size(12, 12);
        private bool m_bDragging = false;

        public MACTrackBar()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public Color BorderColor { get; set; } = SystemColors.ActiveBorder;
        public int IndentHeight { get; set; } = 6;
        public TickStyle TextTickStyle { get; set; } = TickStyle.None;
        public Color TickColor { get; set; } = Color.Gray;
        public int TickHeight { get; set; } = 4;
        public TickStyle TickStyle { get; set; } = TickStyle.None;
        public Color TrackerColor { get; set; } = Color.Red;
        public Color TrackLineColor { get; set; } = Color.DimGray;
        public int TrackLineHeight { get; set; } = 3;

        public Size TrackerSize
        {
            get { return m_szTrackerSize; }
            set { m_szTrackerSize = value; Invalidate(); }
        }

        public Orientation Orientation
        {
            get { return m_eOrientation; }
            set { m_eOrientation = value; Invalidate(); }
        }

        public int Minimum
        {
            get { return m_nMinimum; }
            set { m_nMinimum = value; Value = Math.Max(m_nValue, value); Invalidate(); }
        }

        public int Maximum
        {
            get { return m_nMaximum; }
            set { m_nMaximum = value; Value = Math.Min(m_nValue, value); Invalidate(); }
        }

        /// <summary>
        /// The slider value, kept within Minimum..Maximum. A change raises ValueChanged.
        /// </summary>
        public int Value
        {
            get { return m_nValue; }
            set
            {
                int nValue = Math.Max(m_nMinimum, Math.Min(m_nMaximum, value));
                if (nValue == m_nValue) return;
                m_nValue = nValue;
                Invalidate();
                if (ValueChanged != null) ValueChanged(this, m_nValue);
            }
        }

        private bool Vertical
        {
            get { return m_eOrientation == Orientation.Vertical; }
        }

        /// <summary>
        /// Length of the track the thumb's centre runs along, and where it starts.
        /// </summary>
        private int TrackLength
        {
            get { return Math.Max(1, (Vertical ? Height - m_szTrackerSize.Height : Width - m_szTrackerSize.Width)); }
        }

        private int TrackStart
        {
            get { return (Vertical ? m_szTrackerSize.Height : m_szTrackerSize.Width) / 2; }
        }

        /// <summary>
        /// Offset of the thumb's centre along the track; vertical bars have Maximum at the top.
        /// </summary>
        private int ThumbOffset()
        {
            int nRange = Math.Max(1, m_nMaximum - m_nMinimum);
            int nOffset = (int)((long)(m_nValue - m_nMinimum) * TrackLength / nRange);
            return TrackStart + (Vertical ? TrackLength - nOffset : nOffset);
        }

        private void SetValueFromPoint(Point Location)
        {
            int nOffset = (Vertical ? Location.Y : Location.X) - TrackStart;
            if (Vertical) nOffset = TrackLength - nOffset;
            Value = m_nMinimum + (int)Math.Round((double)nOffset * (m_nMaximum - m_nMinimum) / TrackLength);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int nCentre = ThumbOffset();
            Rectangle rcLine, rcThumb;
            if (Vertical)
            {
                rcLine = new Rectangle((Width - TrackLineHeight) / 2, TrackStart, TrackLineHeight, TrackLength);
                rcThumb = new Rectangle((Width - m_szTrackerSize.Width) / 2, nCentre - m_szTrackerSize.Height / 2, m_szTrackerSize.Width, m_szTrackerSize.Height);
            }
            else
            {
                rcLine = new Rectangle(TrackStart, (Height - TrackLineHeight) / 2, TrackLength, TrackLineHeight);
                rcThumb = new Rectangle(nCentre - m_szTrackerSize.Width / 2, (Height - m_szTrackerSize.Height) / 2, m_szTrackerSize.Width, m_szTrackerSize.Height);
            }
            using (SolidBrush brLine = new SolidBrush(TrackLineColor))
            using (SolidBrush brThumb = new SolidBrush(Enabled ? TrackerColor : SystemColors.ControlDark))
            using (Pen pnBorder = new Pen(BorderColor))
            {
                e.Graphics.FillRectangle(brLine, rcLine);
                e.Graphics.FillRectangle(brThumb, rcThumb);
                e.Graphics.DrawRectangle(pnBorder, rcThumb.X, rcThumb.Y, rcThumb.Width - 1, rcThumb.Height - 1);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                m_bDragging = true;
                Capture = true;
                SetValueFromPoint(e.Location);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (m_bDragging) SetValueFromPoint(e.Location);
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (m_bDragging)
            {
                SetValueFromPoint(e.Location);
                m_bDragging = false;
                Capture = false;
            }
            base.OnMouseUp(e);
        }
    }
}
