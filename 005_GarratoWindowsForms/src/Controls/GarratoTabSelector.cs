using System;
using System.Drawing;
using System.Windows.Forms;
using Garrato.Windows.Forms.Styling;

namespace Garrato.Windows.Forms.Controls
{
    /// <summary>
    /// A strip with one header for each page of BaseTabControl, in the brand colours. The
    /// selected page's header is marked, and clicking a header selects its page.
    /// </summary>
    public class GarratoTabSelector : Control
    {
        private TabControl _baseTabControl;

        public GarratoTabSelector()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                     ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            BackColor = StyleManager.ForeColor;
            ForeColor = StyleManager.BackColor;
        }

        public TabControl BaseTabControl
        {
            get => _baseTabControl;
            set
            {
                if (_baseTabControl != null)
                {
                    _baseTabControl.SelectedIndexChanged -= BaseTabControl_Changed;
                    _baseTabControl.ControlAdded -= BaseTabControl_Changed;
                    _baseTabControl.ControlRemoved -= BaseTabControl_Changed;
                }

                _baseTabControl = value;

                if (_baseTabControl != null)
                {
                    _baseTabControl.SelectedIndexChanged += BaseTabControl_Changed;
                    _baseTabControl.ControlAdded += BaseTabControl_Changed;
                    _baseTabControl.ControlRemoved += BaseTabControl_Changed;
                }

                Invalidate();
            }
        }

        private void BaseTabControl_Changed(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// The header of page index: its text's width plus padding on both sides, laid out left to
        /// right from StyleManager.Padding, over the full height of the strip.
        /// </summary>
        private Rectangle GetHeaderBounds(int index)
        {
            var x = StyleManager.Padding;
            for (var i = 0; ; i++)
            {
                var width = TextRenderer.MeasureText(_baseTabControl.TabPages[i].Text, Font).Width +
                            4 * StyleManager.Padding;
                if (i == index)
                {
                    return new Rectangle(x, 0, width, Height);
                }

                x += width;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (_baseTabControl == null)
            {
                return;
            }

            for (var i = 0; i < _baseTabControl.TabPages.Count; i++)
            {
                var bounds = GetHeaderBounds(i);
                var selected = i == _baseTabControl.SelectedIndex;

                // The selected header gets the full fore colour and an indicator bar in the hot
                // colour along its bottom edge; the others are drawn in a lighter tint.
                if (selected)
                {
                    using (var brush = new SolidBrush(StyleManager.HotColor))
                    {
                        e.Graphics.FillRectangle(brush, bounds.Left, bounds.Bottom - StyleManager.IndicatorWidth,
                            bounds.Width, StyleManager.IndicatorWidth);
                    }
                }

                TextRenderer.DrawText(e.Graphics, _baseTabControl.TabPages[i].Text, Font, bounds,
                    selected ? ForeColor : GarratoBrand.GarratoBlue40,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            if (_baseTabControl == null)
            {
                return;
            }

            for (var i = 0; i < _baseTabControl.TabPages.Count; i++)
            {
                if (GetHeaderBounds(i).Contains(e.Location))
                {
                    _baseTabControl.SelectedIndex = i;
                    return;
                }
            }
        }
    }
}
