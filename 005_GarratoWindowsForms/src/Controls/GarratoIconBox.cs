/*
 * Draws a button-like box with a centred icon glyph from an icon font, optional text below it, and
 * an optional status line with a coloured indicator bar. Mouse, keyboard, focus and enabled events
 * move ButtonState between Normal, Hot, Pressed, Focused and Disabled. OnStateChange repaints only
 * when that state differs from the last one it saw. Painting copies the parent beneath the
 * control, fills a rounded background and border for the current state, then DrawText lays out
 * icon, text and status. The icon and status fonts are created lazily and cached; IconSize and
 * font changes drop them so the next measure or paint rebuilds them. GetPreferredSize measures the
 * same parts so auto size matches the painted layout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Garrato.Windows.Forms.Extensions;
using Garrato.Windows.Forms.Fonts;
using Garrato.Windows.Forms.Styling;

// ReSharper disable CheckNamespace

namespace Garrato.Windows.Forms.Controls
{
    /// <summary>
    ///     GarratoIconBox. A custom control that may be used in forms, plus it supports the designer.
    /// </summary>
    public class GarratoIconBox : Control
    {
        private bool _autoRoundCorner;
        private AutoSizeMode _autoSizeMode = AutoSizeMode.GrowOnly;
        private Color _borderColor = StyleManager.BorderColor;
        private DashStyle _borderStyle = DashStyle.Dash;
        private int _borderWidth = 2;
        private int _cornerRadius = StyleManager.CornerRadius;
        /// <summary>
        /// Last state that caused a repaint; OnStateChange compares ButtonState against it so
        /// repeated events with no real change do not invalidate.
        /// </summary>
        private CustomButtonState _currentState;
        private Color _hotBorderColor = StyleManager.HotColor;
        private int _hotBorderWidth = StyleManager.HotBorderWidth;
        /// <summary>
        /// Glyph string derived from IconType in its setter; measured and drawn with _iconFont.
        /// </summary>
        private string _iconChar;
        /// <summary>
        /// Color.Empty means the icon follows the text colour; any other value is used, except in
        /// the Hot state.
        /// </summary>
        private Color _iconColor = Color.Empty;
        private Font _iconFont;
        private int _iconPadding = StyleManager.Padding;
        private int _iconSize = 32;
        private IconType _iconType;
        /// <summary>
        /// True from a Space key down until its key up or focus loss; while set, mouse enter, leave
        /// and move leave ButtonState alone so the pressed look holds.
        /// </summary>
        private bool _keyPressed;
        private string _status;
        private Color _statusColor = GarratoBrand.GarratoAqua;
        private Font _statusFont;

        public GarratoIconBox()
        {
            // UserPaint with AllPaintingInWmPaint and DoubleBuffer makes both paint overrides draw
            // into one buffer; Selectable lets the control take focus and receive Space.
            SetStyle(
                ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.StandardClick |
                ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            // Set on the base, which raises AutoSizeChanged before anyone can have subscribed.
            base.AutoSize = true;

            BackColor = StyleManager.BackColor;
            ForeColor = StyleManager.ForeColor;
            // Goes through the IconType setter so _iconChar is computed from the enum value.
            IconType = IconType.Cloud;
        }

        protected override void Dispose(bool disposing)
        {
            // The cached fonts are created by this control, so only managed disposal releases
            // them.
            if (disposing)
            {
                _iconFont?.Dispose();
                _statusFont?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        ///     Simulate a click.
        /// </summary>
        public void PerformClick()
        {
            // Calls the base OnClick directly so the Click event fires without the Pressed check
            // in the overridden OnClick; CanSelect is false when the control is disabled or
            // hidden, and then nothing is raised.
            if (CanSelect)
            {
                base.OnClick(EventArgs.Empty);
            }
        }

        #region AutoRoundCorner

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        public bool AutoRoundCorner
        {
            get => _autoRoundCorner;
            set
            {
                if (_autoRoundCorner == value)
                {
                    return;
                }

                _autoRoundCorner = value;
                // When turned on, the radius is replaced by the client height; turning it off
                // keeps whatever radius was last computed.
                AdjustCornerRadius();
                PerformLayout();
            }
        }

        #endregion
        #region AutoSize
        /// <summary>Gets or sets a value indicating whether to auto size mode.</summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(true)]
        public override bool AutoSize
        {
            get => base.AutoSize;
            set
            {
                // The AutoSizeChanged event below hides the base event. The base setter raises it
                // through this class's OnAutoSizeChanged when the value changes.
                base.AutoSize = value;
            }
        }
        #endregion

        #region AutoSizeMode
        /// <summary>
        ///     Gets or sets the auto size mode.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(AutoSizeMode.GrowOnly)]
        public AutoSizeMode AutoSizeMode
        {
            // Only GetPreferredSize reads this; GrowOnly keeps the current Width and Height as a
            // lower bound.
            get => _autoSizeMode;
            set
            {
                if (_autoSizeMode == value)
                {
                    return;
                }

                _autoSizeMode = value;
                PerformLayout();
                Invalidate();
            }
        }

        /// <summary>
        /// Hides the base event; handlers attached here are invoked only from OnAutoSizeChanged
        /// below.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public new event EventHandler AutoSizeChanged;

        #endregion

        #region BorderColor
        /// <summary>
        ///     Defines the border color
        /// </summary>
        [Category("Appearance")]
        [Description("Defines the border color")]
        public Color BorderColor
        {
            get => _borderColor;
            set
            {
                if (_borderColor == value)
                {
                    return;
                }

                _borderColor = value;
                Invalidate();
            }
        }
        #endregion

        #region BorderStyle
        /// <summary>
        ///     Defines the border dash style
        /// </summary>
        [Category("Appearance")]
        [Description("Defines the border dash style")]
        public DashStyle BorderStyle
        {
            get => _borderStyle;
            set
            {
                if (_borderStyle == value)
                {
                    return;
                }

                _borderStyle = value;
                Invalidate();
            }
        }

        #endregion
        #region BorderWidth
        /// <summary>
        ///     Defines the border width
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(2)]
        [Description("Defines the border width")]
        public int BorderWidth
        {
            get => _borderWidth;
            set
            {
                if (_borderWidth == value)
                {
                    return;
                }

                // The width feeds both the preferred height and the background inset, so layout
                // and repaint are both needed.
                _borderWidth = value;
                PerformLayout();
                Invalidate();
            }
        }
        #endregion

        #region CornerRadius
        /// <summary>
        ///     Defines the radius of the control corners
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(5)]
        [Description("Defines the radius of the control corners")]
        public int CornerRadius
        {
            get => _cornerRadius;
            set
            {
                if (_cornerRadius == value)
                {
                    return;
                }

                // Also used as radius / 3 in GetHorizontalWhiteSpace; AdjustCornerRadius
                // overwrites it while AutoRoundCorner is on.
                _cornerRadius = value;
                PerformLayout();
                Invalidate();
            }
        }

        #endregion
        #region DefaultSize

        /// <summary>Gets the default size.</summary>
        protected override Size DefaultSize => new Size(80,80 );

        #endregion
        #region HotBorderColor
        /// <summary>
        ///     Defines the hot border color
        /// </summary>
        [Category("Appearance")]
        [Description("Defines the hot border color")]
        public Color HotBorderColor
        {
            get => _hotBorderColor;
            set
            {
                if (_hotBorderColor == value)
                {
                    return;
                }

                // Used only when painting the Hot state, so a repaint is enough.
                _hotBorderColor = value;
                Invalidate();
            }
        }
        #endregion

        #region HotBorderWidth
        /// <summary>
        ///     Defines the hot border width
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(2)]
        [Description("Defines the hot border width")]
        public int HotBorderWidth
        {
            get => _hotBorderWidth;
            set
            {
                if (_hotBorderWidth == value)
                {
                    return;
                }

                // Only the Hot border is affected, which does not change layout, so there is no
                // PerformLayout.
                _hotBorderWidth = value;
                Invalidate();
            }
        }

        #endregion
        #region IconColor
        /// <summary>
        ///     Defines the icon color
        /// </summary>
        [Category("Apperance")]
        [Description("Defines the icon color")]
        public Color IconColor
        {
            get => _iconColor;
            set
            {
                if (_iconColor == value)
                {
                    return;
                }

                // When set, Hot still paints the icon in StyleManager.HotColor rather than this
                // colour.
                _iconColor = value;
                Invalidate();
            }
        }
        #endregion
        #region IconPadding
        /// <summary>
        ///     Defines the padding between icon and text
        /// </summary>
        [Category("Layout")]
        [DefaultValue(8)]
        [Description("Defines the padding between icon and text")]
        public int IconPadding
        {
            get => _iconPadding;
            set
            {
                if (_iconPadding == value)
                {
                    return;
                }

                // Used as the icon's top offset and gap in DrawText, and as 2 * padding of
                // vertical margin in GetPreferredSize.
                _iconPadding = value;
                PerformLayout();
                Invalidate();
            }
        }

        #endregion
        #region IconSize

        /// <summary>
        ///     Defines the icon size
        /// </summary>
        [Category("Layout")]
        [DefaultValue(32)]
        [Description("Defines the icon size")]
        public int IconSize
        {
            get => _iconSize;
            set
            {
                if (_iconSize == value)
                {
                    return;
                }

                _iconSize = value;

                // The cached font was built at the old size; clearing it makes
                // EnsureIconFontLoaded create one at the new size.
                if (_iconFont != null)
                {
                    _iconFont.Dispose();
                    _iconFont = null;
                }

                PerformLayout();
                Invalidate();
            }
        }

        #endregion
        #region IconType

        /// <summary>
        ///     Defines the button icon
        /// </summary>
        [Category("Apperance")]
        [Description("Defines the button icon")]
        public IconType IconType
        {
            get => _iconType;
            set
            {
                if (_iconType == value)
                {
                    return;
                }

                _iconType = value;
                // The enum's numeric value is used as a Unicode code point; ConvertFromUtf32
                // throws for values that are not valid code points, such as surrogates.
                _iconChar = char.ConvertFromUtf32((int) value);
                PerformLayout();
                Invalidate();
            }
        }

        #endregion
        #region Status
        /// <summary>
        ///     Defines status text
        /// </summary>
        [Category("Apperance")]
        [Description("Defines status text")]
        public string Status
        {
            get => _status;
            set
            {
                if (_status == value)
                {
                    return;
                }

                // Null and empty both mean no status in layout and drawing, yet changing between
                // them still runs layout and repaint.
                _status = value;
                PerformLayout();
                Invalidate();
            }
        }
        #endregion

        #region StatusColor
        /// <summary>
        ///     Defines status indicator color
        /// </summary>
        [Category("Apperance")]
        [Description("Defines status indicator color")]
        public Color StatusColor
        {
            get => _statusColor;
            set
            {
                if (_statusColor == value)
                {
                    return;
                }

                // Fills the indicator bar beside the status text; the text itself uses the text
                // colour.
                _statusColor = value;
                Invalidate();
            }
        }
        #endregion

        #region ButtonState
        /// <summary>
        ///     Gets the current button state
        /// </summary>
        [Browsable(false)]
        public CustomButtonState ButtonState { get; private set; } = CustomButtonState.Normal;
        #endregion
        /// <summary>
        /// Sums icon, text and status heights plus margins, and takes the wider of text and icon
        /// plus whitespace for width. Example: text 50x15, icon 40x40, status height 15,
        /// IconPadding 8, border 2, Padding 0, radius 6 gives width 50 + min(8, 16) + 6 = 64 and
        /// height 15 + 40 + 30 + 16 + 10 + 4 = 115. The proposed size is overwritten in both
        /// dimensions.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            if (!AutoSize)
            {
                return base.GetPreferredSize(proposedSize);
            }

            var textSize = Size.Empty;
            if (!string.IsNullOrEmpty(Text))
            {
                textSize = TextRenderer.MeasureText(Text, Font);
            }

            var iconSize = Size.Empty;
            if (_iconType != IconType.NoIcon)
            {
                // Measuring needs the icon font, so layout can create it before the first paint.
                EnsureIconFontLoaded();
                iconSize = TextRenderer.MeasureText(_iconChar, _iconFont);
            }

            var statusSize = Size.Empty;
            if (!string.IsNullOrEmpty(_status))
            {
                EnsureStatusFontLoaded();
                statusSize = TextRenderer.MeasureText(_status, _statusFont);
            }

            var preferredMargin = 2 * _iconPadding;
            // Extra gap between text and status, only when a status is present.
            var textIconHeightMargin = statusSize.Height > 0 ? 10 : 0;
            var preferredSize = proposedSize;
            preferredSize.Width = Math.Max(textSize.Width, iconSize.Width) + Math.Min(8, preferredMargin) +
                                  GetHorizontalWhiteSpace();
            // Status height counts twice because DrawText gives the status a two-line box with
            // word wrap.
            preferredSize.Height = textSize.Height + iconSize.Height + 2*statusSize.Height + preferredMargin +
                                   textIconHeightMargin + 2 * _borderWidth +
                                   Padding.Vertical;
            // GrowOnly never returns less than the current size, so content that shrinks leaves
            // the control as large as before.
            if (_autoSizeMode == AutoSizeMode.GrowOnly)
            {
                if (preferredSize.Width < Width)
                {
                    preferredSize.Width = Width;
                }

                if (preferredSize.Height < Height)
                {
                    preferredSize.Height = Height;
                }
            }

            return preferredSize;
        }

        /// <summary>
        /// Raises only the hiding AutoSizeChanged event; the base implementation is not called.
        /// </summary>
        protected override void OnAutoSizeChanged(EventArgs e)
        {
            AutoSizeChanged?.Invoke(this, e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Only Space presses; other keys still reach OnStateChange, which ignores them unless
            // the state changed.
            if (e.KeyCode == Keys.Space)
            {
                _keyPressed = true;
                ButtonState = CustomButtonState.Pressed;
            }

            OnStateChange(EventArgs.Empty);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            if (e.KeyCode == Keys.Space)
            {
                // A click fires only if the Space press was still showing Pressed, so a focus loss
                // or Disabled in between cancels it.
                if (ButtonState == CustomButtonState.Pressed)
                {
                    PerformClick();
                }

                _keyPressed = false;
                ButtonState = CustomButtonState.Focused;
            }

            OnStateChange(EventArgs.Empty);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            // While Space is held the pressed look wins over hover.
            if (!_keyPressed)
            {
                ButtonState = CustomButtonState.Hot;
            }

            OnStateChange(EventArgs.Empty);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            if (!_keyPressed)
            {
                ButtonState = CustomButtonState.Normal;
            }

            OnStateChange(EventArgs.Empty);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button == MouseButtons.Left)
            {
                // Focus comes first: OnGotFocus sets Focused, and the next line replaces it with
                // Pressed.
                Focus();

                ButtonState = CustomButtonState.Pressed;
            }

            OnStateChange(EventArgs.Empty);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Any button release returns to Focused, including a right or middle button, which
            // never set Pressed.
            ButtonState = CustomButtonState.Focused;

            OnStateChange(EventArgs.Empty);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            var mouseInside = new Rectangle(Point.Empty, Size).Contains(e.X, e.Y);

            // The mouse is captured while a button is down, so moving outside the bounds reports
            // coordinates outside the client rectangle; the drag then drops to Hot and a later
            // OnClick no longer forwards.
            if (mouseInside && e.Button == MouseButtons.Left)
            {
                ButtonState = CustomButtonState.Pressed;
            }
            else if (!_keyPressed)
            {
                ButtonState = CustomButtonState.Hot;
            }
            else
            {
                // Space held and no left drag inside: nothing changes, so no state check is
                // needed.
                return;
            }

            OnStateChange(EventArgs.Empty);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            ButtonState = CustomButtonState.Focused;
            OnStateChange(EventArgs.Empty);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // A Space press that focus leaves behind is dropped, so hover and mouse leave update
            // the state again.
            _keyPressed = false;
            ButtonState = CustomButtonState.Normal;
            OnStateChange(EventArgs.Empty);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // OnPaintBackground and DrawText use Disabled to pick greyed colours.
            ButtonState = Enabled ? CustomButtonState.Normal : CustomButtonState.Disabled;
            OnStateChange(EventArgs.Empty);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            // Both fonts depend on the control font or must be rebuilt with it; the status font
            // copies its family and size. They are cleared before the base raises FontChanged so
            // later measuring recreates them.
            _iconFont?.Dispose();
            _iconFont = null;
            if (_statusFont != null)
            {
                _statusFont.Dispose();
                _statusFont = null;
            }

            base.OnFontChanged(e);

            // Auto size must remeasure text and status with the new font.
            PerformLayout();
        }

        protected override void OnClick(EventArgs e)
        {
            // Click is forwarded only while Pressed, so a right or middle press, which leaves the
            // state at Hot or Focused, raises no Click; the event itself comes from PerformClick.
            if (ButtonState != CustomButtonState.Pressed)
            {
                return;
            }

            PerformClick();
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            if (ButtonState != CustomButtonState.Pressed)
            {
                return;
            }

            // A double click raises one more Click through PerformClick, again only while Pressed.
            Focus();
            PerformClick();
        }

        protected override bool ProcessMnemonic(char charCode)
        {
            // Alt plus the letter marked with & in Text clicks the control like a button.
            if (!IsMnemonic(charCode, Text))
            {
                return base.ProcessMnemonic(charCode);
            }

            PerformClick();
            return true;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Text size drives auto size and the text rectangle.
            PerformLayout();
            Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            var graphics = e.Graphics;

            // paint the parent beneath the control
            var container = graphics.BeginContainer();
            // Bounds is in the parent's coordinates, so it is the parent area lying under this
            // control.
            var parentBounds = Bounds;
            // Shifting by the control's location makes the parent's own drawing line up with this
            // control's origin.
            graphics.TranslateTransform(-Left, -Top);
            var parentArgs = new PaintEventArgs(graphics, parentBounds);
            // Both the parent's background and its foreground painting are drawn so a
            // non-rectangular rounded shape shows what lies behind it.
            InvokePaintBackground(Parent, parentArgs);
            InvokePaint(Parent, parentArgs);
            graphics.ResetTransform();
            // Ending the container restores the transform and other graphics state saved by
            // BeginContainer.
            graphics.EndContainer(container);

            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.CompositingQuality = CompositingQuality.HighQuality;
            graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;

            var bgColor = BackColor;
            var bgBounds = ClientRectangle;
            var borderColor = _borderColor;
            var borderWidth = _borderWidth;

            // draw control background
            if (ButtonState == CustomButtonState.Hot)
            {
                bgColor = StyleManager.HotBackColor;
                borderColor = _hotBorderColor;
                borderWidth = _hotBorderWidth;
            }
            else if (ButtonState == CustomButtonState.Disabled)
            {
                bgColor = StyleManager.DisabledBackColor;
                borderColor = StyleManager.DisabledBackColor.Darken(40);
            }

            if (borderWidth > 0)
            {
                // A pen is centred on the path, so insetting by the full width keeps the stroke
                // inside the client area. Example: 80x80 with width 2 gives a 76x76 rectangle at
                // (2, 2).
                bgBounds.Inflate(-borderWidth, -borderWidth);
            }

            // paint bg of control
            using (var path = bgBounds.Rounded(CornerRadius))
            {
                using (var bgBrush = new SolidBrush(bgColor))
                {
                    graphics.FillPath(bgBrush, path);
                }

                // paint border of control
                if (borderWidth > 0)
                {
                    using (var penBorder = new Pen(borderColor))
                    {
                        penBorder.DashStyle = _borderStyle;
                        penBorder.Width = borderWidth;
                        graphics.DrawPath(penBorder, path);
                    }
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            DrawText(e.Graphics);
            // Drawing first lets Paint subscribers draw on top of the control's content.
            base.OnPaint(e);
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);
            // The background is copied from the parent, so parent changes must repaint this
            // control.
            Invalidate();
        }

        protected override void OnParentBackgroundImageChanged(EventArgs e)
        {
            base.OnParentBackgroundImageChanged(e);
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Keeps the automatic radius in step with the new height.
            AdjustCornerRadius();
        }

        #region Private methods

        private void AdjustCornerRadius()
        {
            if (_autoRoundCorner)
            {
                // The radius becomes the whole client height, not half of it. Example: height 40
                // gives radius 40, while GetHorizontalWhiteSpace then adds 40 / 3 = 13 pixels.
                _cornerRadius = ClientSize.Height;
            }

            Invalidate();
        }

        private void DrawText(Graphics g)
        {
            var clientArea = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height);

            // draw text. I uses TextRenderer as font metrics is more uniform between controls and animation have
            // less flicker when using TextRenderer as well.
            var textColor = ButtonState == CustomButtonState.Hot ? ForeColor.Lighten(10) : ForeColor;

            if (ButtonState == CustomButtonState.Disabled)
            {
                textColor = StyleManager.DisabledBackColor.Darken(30);
            }

            // Measuring empty text gives Size.Empty, so textSize.Height > 0 means there is text
            // below the icon.
            var textSize = TextRenderer.MeasureText(g, Text, Font);
            var iconHeight = 0;
            if (_iconType != IconType.NoIcon)
            {
                EnsureIconFontLoaded();

                var iconSize = TextRenderer.MeasureText(g, _iconChar, _iconFont);
                // Centres the glyph horizontally. Example: client width 80 and glyph width 40 give
                // x = 20.
                var iconLocationX = (clientArea.Width - iconSize.Width) / 2;
                var iconLocationY = _iconPadding;

                // The icon reserves vertical space only when text or status follows it; otherwise
                // iconHeight stays 0.
                if (textSize.Height > 0 || !string.IsNullOrEmpty(_status))
                {
                    iconHeight = iconSize.Height + _iconPadding;
                }

                // A one-pixel shift gives a pressed look; the text below gets the same shift.
                if (ButtonState == CustomButtonState.Pressed)
                {
                    iconLocationX += 1;
                    iconLocationY += 1;
                }

                var effectiveIconColor = textColor;
                if (_iconColor != Color.Empty)
                {
                    effectiveIconColor = ButtonState == CustomButtonState.Hot
                        ? StyleManager.HotColor
                        : _iconColor;
                }

                TextRenderer.DrawText(g, _iconChar, _iconFont, new Point(iconLocationX, iconLocationY),
                    effectiveIconColor);
            }


            // draw focus rectangle
            if (Focused && ShowFocusCues && TabStop)
            {
                var focusRectangle = clientArea;
                // Shrinks by the same horizontal whitespace as auto size and by 2 * (border +
                // vertical padding) + 1 vertically. Example: border 2, Padding 0, radius 6 on an
                // 80x80 control gives a rectangle inset 6 on each side and 5 at top and bottom.
                focusRectangle.Inflate(-GetHorizontalWhiteSpace(), -2 * (_borderWidth + Padding.Vertical) - 1);
                ControlPaint.DrawFocusRectangle(g, focusRectangle, ForeColor, BackColor);
            }

            // draw text
            if (!string.IsNullOrEmpty(Text))
            {
                // Text starts below the icon and is centred horizontally, with an ellipsis when it
                // does not fit.
                var textRect = new Rectangle(clientArea.Left + Padding.Left, clientArea.Top + Padding.Top + iconHeight,
                    clientArea.Width - Padding.Horizontal - 2 * _borderWidth,
                    clientArea.Height - Padding.Vertical - 2 * _borderWidth);
                if (ButtonState == CustomButtonState.Pressed)
                {
                    // resize textRect to offset the text when button is clicked
                    textRect.Offset(1, 1);
                }

                TextRenderer.DrawText(g, Text, Font, textRect, textColor,
                    TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter);
            }
            if (!string.IsNullOrEmpty(_status))
            {
                EnsureStatusFontLoaded();

                var statusSize = TextRenderer.MeasureText(g, _status, _statusFont);
                // The status text starts 2 pixels right of the indicator bar, which sits at
                // StyleManager.Padding and is IndicatorWidth wide.
                var statusX = StyleManager.IndicatorWidth + StyleManager.Padding + 2;

                // The box begins 12 pixels below the text and is two status lines plus 2 high, so
                // wrapped status text can use two lines.
                var statusRectangle= new Rectangle(clientArea.Left + Padding.Left + statusX, clientArea.Top + Padding.Top + iconHeight + textSize.Height + 12,
                    clientArea.Width - Padding.Horizontal - 2 * _borderWidth - statusX,
                    statusSize.Height * 2 + 2);
                
                
                using (var solidBrush = new SolidBrush(_statusColor))
                {
                    // The bar starts 2 pixels below the status box top and is 4 pixels shorter, so
                    // it ends 2 pixels above the box bottom.
                    g.FillRectangle(solidBrush,
                        new Rectangle(clientArea.Left + Padding.Left + StyleManager.Padding,
                            clientArea.Top + Padding.Top + iconHeight + textSize.Height + 14,
                            StyleManager.IndicatorWidth,
                            statusSize.Height * 2 - 2));
                }

                TextRenderer.DrawText(g, _status, _statusFont, statusRectangle, textColor,
                    TextFormatFlags.EndEllipsis | TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
            }
        }

        private void EnsureIconFontLoaded()
        {
            if (_iconFont == null)
            {
                // Built lazily at _iconSize and kept until IconSize, a font change or Dispose
                // clears it.
                _iconFont = FontAwesome.GetIconFont(_iconSize);
            }
        }

        private void EnsureStatusFontLoaded()
        {
            if (_statusFont == null)
            {
                // A bold copy of the current control font; OnFontChanged drops it so it follows
                // font changes.
                _statusFont = new Font(Font.FontFamily, Font.Size, FontStyle.Bold);
            }
        }

        private int GetHorizontalWhiteSpace()
        {
            // Border and horizontal padding on both sides plus a third of the radius. Example:
            // border 2, Padding.Horizontal 0, radius 6 gives 2 * 2 + 2 = 6.
            return 2 * (_borderWidth + Padding.Horizontal) + _cornerRadius / 3;
        }

        private void OnStateChange(EventArgs e)
        {
            // Repeated transitions to the same state, common from OnMouseMove, cause no repaint.
            if (ButtonState == _currentState)
            {
                return;
            }

            _currentState = ButtonState;
            Invalidate();
        }

        #endregion
    }
}
