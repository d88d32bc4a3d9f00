/*
 * A custom-painted Windows Forms button that implements IButtonControl. Mouse, keyboard, focus and
 * enable handlers set ButtonState and then call OnStateChange, which repaints only when the state
 * differs from the last one it saw. OnPaintBackground copies the parent's pixels under the button,
 * then fills and strokes a rounded path; OnPaint draws an optional icon glyph, a focus rectangle
 * and the text. Clicks from the mouse, the Space key, mnemonics or the form end in PerformClick,
 * which copies DialogResult onto the owning form and raises Click. Properties that change size
 * call PerformLayout, and GetPreferredSize rebuilds the size from the measured text and glyph,
 * padding, border and corner radius.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Garrato.Windows.Forms.Extensions;
using Garrato.Windows.Forms.Fonts;
using Garrato.Windows.Forms.Styling;

#endregion

namespace Garrato.Windows.Forms.Controls
{
  public class GarratoButton : Control, IButtonControl
  {
    #region Private Data Members

    /// <summary>
    /// When true, AdjustCornerRadius overwrites _cornerRadius with the client height, both when
    /// this flag turns on and on every resize.
    /// </summary>
    private bool _autoRoundCorner;

    /// <summary>
    /// The glyph string for _iconType. It is built only by the IconType setter, from the enum value
    /// taken as a UTF-32 code point.
    /// </summary>
    private string _iconChar;

    /// <summary>
    /// Created lazily by EnsureIconFontLoaded at the control font's size. OnFontChanged disposes
    /// and clears it, so the next measure or paint recreates it at the new size.
    /// </summary>
    private Font _iconFont;

    /// <summary>
    /// Read only by GetPreferredSize. With GrowOnly, the preferred size is never smaller than the
    /// current Width and Height.
    /// </summary>
    private AutoSizeMode _autoSizeMode = AutoSizeMode.GrowOnly;

    private Color _borderColor = StyleManager.BorderColor;

    private int _borderWidth = StyleManager.BorderWidth;

    private int _cornerRadius = StyleManager.CornerRadius;

    /// <summary>
    /// The state at the last invalidate. OnStateChange compares ButtonState with it to skip
    /// repaints when nothing changed.
    /// </summary>
    private CustomButtonState _currentState;

    /// <summary>
    /// Copied onto the parent form's DialogResult each time PerformClick runs.
    /// </summary>
    private DialogResult _dialogResult;

    private Color _hotBorderColor = StyleManager.HotColor;

    private int _hotBorderWidth = StyleManager.HotBorderWidth;

    private bool _inverted;

    /// <summary>
    /// Set from Space key down until Space key up or focus loss. While set, mouse enter, leave and
    /// move do not replace the Pressed look with Hot or Normal.
    /// </summary>
    private bool _keyPressed;

    private int _iconPadding = StyleManager.Padding;

    private IconType _iconType;

    private TextIconRelation _textIconRelation = TextIconRelation.IconBeforeText;

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="GarratoButton" /> class.
    /// </summary>
    public GarratoButton()
    {
      // UserPaint with AllPaintingInWmPaint and DoubleBuffer lets OnPaintBackground and OnPaint
      // draw the whole control without flicker. StandardClick lets the base raise OnClick from
      // mouse input. Selectable lets the button take focus.
      SetStyle(
        ControlStyles.UserPaint
        | ControlStyles.ResizeRedraw
        | ControlStyles.StandardClick
        | ControlStyles.Selectable
        | ControlStyles.SupportsTransparentBackColor
        | ControlStyles.AllPaintingInWmPaint
        | ControlStyles.DoubleBuffer,
        true);

      AutoSize = true;
      BackColor = StyleManager.BackColor;
      ForeColor = StyleManager.ForeColor;
      // OnCreateControl and NotifyDefault later set this to true when the form treats the button
      // as its default.
      IsDefault = false;
    }

    #region Implementation of IButtonControl

    /// <summary>
    /// Called by the form to notify the button whether it is the default button.
    /// </summary>
    /// <param name="value">true if the button is to have the appearance of the default button; otherwise, false. </param>
    public void NotifyDefault(bool value)
    {
      // The default look adds one pixel to the border and to the text inset, so a change needs
      // both a layout pass and a repaint.
      if (IsDefault != value)
      {
        IsDefault = value;
        PerformLayout();
        Invalidate();
      }
    }

    /// <summary>
    /// Generates a Click event for the control.
    /// </summary>
    public void PerformClick()
    {
      // CanSelect is false for a disabled or hidden button, so such a button neither sets the form
      // result nor raises Click.
      if (CanSelect)
      {
        var parentForm = FindForm();
        if (parentForm != null)
        {
          // On a modally shown form, any value other than None closes the form.
          parentForm.DialogResult = _dialogResult;
        }

        AccessibilityNotifyClients(AccessibleEvents.StateChange, -1);
        AccessibilityNotifyClients(AccessibleEvents.NameChange, -1);
        // This calls base.OnClick directly. The override of OnClick below calls PerformClick, so
        // routing through it would loop.
        base.OnClick(EventArgs.Empty);
      }
    }
    #endregion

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

        // Turning the flag off leaves whatever radius was last computed.
        _autoRoundCorner = value;
        AdjustCornerRadius();
        // The radius feeds GetHorizontalWhiteSpace, so the preferred width changes with it.
        PerformLayout();
      }
    }

    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [DefaultValue(true)]
    public override bool AutoSize
    {
      get => base.AutoSize;

      set
      {
        // The base setter raises the AutoSizeChanged event declared below, through
        // OnAutoSizeChanged, when the value changes.
        base.AutoSize = value;
      }
    }

    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [DefaultValue(AutoSizeMode.GrowOnly)]
    public AutoSizeMode AutoSizeMode
    {
      get => _autoSizeMode;

      set
      {
        if (_autoSizeMode == value)
        {
          return;
        }

        // No repaint is needed beyond the new size, because only GetPreferredSize reads this mode.
        _autoSizeMode = value;
        PerformLayout();
        Invalidate();
      }
    }

    /// <summary>
    /// This shadows Control.AutoSizeChanged. OnAutoSizeChanged below does not call its base, so
    /// handlers attached to the base event are never raised.
    /// </summary>
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public new event EventHandler AutoSizeChanged;

    /// <summary>
    /// Gets or sets the color of the normal border.
    /// </summary>
    /// <value><see cref="StyleManager.BorderColor"/>
    /// </value>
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
        
        // Color only, so a repaint is enough and the size is unchanged.
        _borderColor = value;
        Invalidate();
      }
    }

    /// <summary>
    /// Gets or sets the width of the normal border.
    /// </summary>
    /// <value><see cref="StyleManager.BorderWidth"/></value>
    [Category("Appearance")]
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
        
        // The width appears twice, once per side, in both preferred dimensions and in the text
        // inset, so layout runs as well as a repaint.
        _borderWidth = value;
        PerformLayout();
        Invalidate();
      }
    }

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

        // AutoRoundCorner replaces this value on the next resize while it is on.
        _cornerRadius = value;
        PerformLayout();
        Invalidate();
      }
    }

    /// <summary>
    /// Gets the default size.
    /// </summary>
    /// <returns>The default <see cref="T:System.Drawing.Size" /> of the control.</returns>
    protected override Size DefaultSize => new Size(100, 32);

    /// <summary>
    /// Gets or sets the dialog result produced in a modal form by clicking the button.
    /// </summary>
    /// <returns>One of the <see cref="T:System.Windows.Forms.DialogResult" /> values. The default is <see cref="F:System.Windows.Forms.DialogResult.None" />.</returns>
    [Category("Behavior")]
    [DefaultValue(typeof(DialogResult), "None")]
    [Description("The dialog result produced in a modal form by clicking the button")]
    public DialogResult DialogResult
    {
      get => _dialogResult;
      
      set
      {
        // An undefined value is ignored without error. For example, (DialogResult)42 keeps the
        // previous result.
        if (Enum.IsDefined(typeof(DialogResult), value))
        {
          _dialogResult = value;
        }
      }
    }

    /// <summary>
    /// Gets a value indicating whether the button is the form's default button.
    /// </summary>
    /// <returns>true if the button is the default button; otherwise, false.
    /// </returns>
    [Browsable(false)]
    public bool IsDefault { get; private set; }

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
        
        _hotBorderColor = value;
        Invalidate();
      }
    }

    [Category("Appearance")]
    [Description("Defines the hot border width")]
    [DefaultValue(2)]
    public int HotBorderWidth
    {
      get => _hotBorderWidth;
      
      set
      {
        if (_hotBorderWidth == value)
        {
          return;
        }
        
        // Used only in the Hot state, where it replaces the normal and default widths for both the
        // border and the text inset. Preferred size does not use it, so only a repaint follows.
        _hotBorderWidth = value;
        Invalidate();
      }
    }

    [Category("Layout")]
    [Description("Defines the padding between icon and text")]
    [DefaultValue(8)]
    public int IconPadding
    {
      get => _iconPadding;
      
      set
      {
        if (_iconPadding == value)
        {
          return;
        }
        
        // The padding serves both as the gap between glyph and text and as the margin term in
        // GetPreferredSize, so layout runs as well.
        _iconPadding = value;
        PerformLayout();
        Invalidate();
      }
    }

    /// <summary>
    /// Gets or sets the button icon
    /// <seealso cref="IconType" />.
    /// </summary>
    /// <value><see cref="Fonts.IconType" />.</value>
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
        // char.ConvertFromUtf32 throws ArgumentOutOfRangeException for values that are not valid
        // non-surrogate code points, and then the field above already holds the new type.
        _iconChar = char.ConvertFromUtf32((int)value);
        PerformLayout();
        Invalidate();
      }
    }

    [Category("Apperance")]
    [Description("Inverts the button background and foreground colors")]
    public bool Inverted
    {
      get => _inverted;
      
      set
      {
        if (_inverted == value)
        {
          return;
        }
        
        // Swaps the colors used for the fill and for the glyph and text. The border colors are not
        // affected.
        _inverted = value;
        Invalidate();
      }
    }

    [Category("Layout")]
    [Description("Specifies the relative icon versus text position")]
    public TextIconRelation TextIconRelation
    {
      get => _textIconRelation;
      
      set
      {
        if (_textIconRelation == value)
        {
          return;
        }

        _textIconRelation = value;
        PerformLayout();
        Invalidate();
      }
    }

    #region Public Methods
    public override Size GetPreferredSize(Size proposedSize)
    {
      // Without AutoSize, the base's preferred size is used unchanged.
      if (!AutoSize)
      {
        return base.GetPreferredSize(proposedSize);
      }

      Size textSize = Size.Empty;
      if (!string.IsNullOrEmpty(Text))
      {
        // MeasureText returns Size.Empty for empty text, so missing text adds nothing below.
        textSize = TextRenderer.MeasureText(Text, Font);
      }

      Size iconSize = Size.Empty;
      if (_iconType != IconType.None)
      {
        EnsureIconFontLoaded();
        iconSize = TextRenderer.MeasureText(_iconChar, _iconFont);
      }

      // Twice the icon padding. With IconPadding 8 this is 16, and Math.Min(8, 16) caps the
      // smaller margins at 8.
      int marginsPadding = 2 * _iconPadding;
      // Both Width and Height are overwritten in either branch, so proposedSize does not affect
      // the result.
      Size retval = proposedSize;
      if (_textIconRelation == TextIconRelation.IconAboveText
          || _textIconRelation == TextIconRelation.TextAboveIcon)
      {
        // Stacked layout: the wider of glyph and text sets the width. The heights add up with the
        // full 2*padding margin, and no separate gap is placed between them.
        retval.Width = Math.Max(textSize.Width, iconSize.Width) +
                       Math.Min(8, marginsPadding) +
                       GetHorizontalWhiteSpace();

        retval.Height = textSize.Height + iconSize.Height +
                        marginsPadding +
                        2 * _borderWidth +
                        Padding.Vertical;
      }
      else
      {
        // The gap counts only when both text and glyph are present. An icon-only or text-only
        // button adds no gap.
        int paddingBetweenIconAndText = textSize.Height > 0 && iconSize.Height > 0
          ? _iconPadding
          : 0;

        // Example: text 60x15, glyph 16x16, IconPadding 8, border 1, no Padding, radius 5. Width =
        // 60+8+16+16+(2+0+1) = 103. Height = 16+8+2 = 26.
        retval.Width = textSize.Width + paddingBetweenIconAndText + iconSize.Width
                       + marginsPadding
                       + GetHorizontalWhiteSpace();

        retval.Height = Math.Max(iconSize.Height, textSize.Height) +
                        Math.Min(8, marginsPadding) +
                        2 * _borderWidth +
                        Padding.Vertical;
      }

      // Continuing the example with a current size of 100x32, GrowOnly returns 103x32.
      if (_autoSizeMode == AutoSizeMode.GrowOnly)
      {
        if (retval.Width < Width)
        {
          retval.Width = Width;
        }

        if (retval.Height < Height)
        {
          retval.Height = Height;
        }
      }

      return retval;
    }
    #endregion

    #region Protected Methods

    protected override void OnAutoSizeChanged(EventArgs e)
    {
      // Does not call base, so only the shadowing AutoSizeChanged event above is raised.
      AutoSizeChanged?.Invoke(this, e);
    }
    
    protected override void OnCreateControl()
    {
      base.OnCreateControl();

      var parentForm = FindForm();
      if (parentForm == null)
      {
        return;
      }

      // This only sets the flag to true. A button that is not the form's AcceptButton keeps
      // whatever value it already has.
      if (parentForm.AcceptButton == this)
      {
        IsDefault = true;
      }
    }
    
    protected override void OnKeyDown(KeyEventArgs e)
    {
      base.OnKeyDown(e);

      // Only Space presses the button. Other keys still reach OnStateChange, which does nothing
      // when the state is unchanged.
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
        // The click fires only if the button still looks pressed. If a mouse release changed the
        // state to Focused in between, releasing Space does not click.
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

      // Entering while Space is held keeps the Pressed look.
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
        // A default button returns to Focused rather than Normal.
        ButtonState = IsDefault
          ? CustomButtonState.Focused
          : CustomButtonState.Normal;
      }

      OnStateChange(EventArgs.Empty);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);

      if (e.Button == MouseButtons.Left)
      {
        // Focus runs OnGotFocus, which sets Focused. Pressed must be assigned after it, or the
        // press would be overwritten.
        Focus();
        ButtonState = CustomButtonState.Pressed;
      }
      
      OnStateChange(EventArgs.Empty);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);

      // Any button release resets the state. OnClick and OnDoubleClick act only while the state is
      // still Pressed.
      ButtonState = CustomButtonState.Focused;
      OnStateChange(EventArgs.Empty);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);

      // Dragging back inside with the left button held shows Pressed again. Any other move shows
      // Hot unless Space is held.
      if (new Rectangle(Point.Empty, Size).Contains(e.X, e.Y) && e.Button == MouseButtons.Left)
      {
        ButtonState = CustomButtonState.Pressed;
      }
      else
      {
        if (_keyPressed)
        {
          // This exit skips OnStateChange, which is harmless because the state was not changed.
          return;
        }

        ButtonState = CustomButtonState.Hot;
      }
      
      OnStateChange(EventArgs.Empty);
    }
    
    protected override void OnGotFocus(EventArgs e)
    {
      base.OnGotFocus(e);
      ButtonState = CustomButtonState.Focused;
      OnStateChange(EventArgs.Empty);
      // Taking focus also gives the button the default look, with its thicker border.
      NotifyDefault(true);
    }
    
    protected override void OnLostFocus(EventArgs e)
    {
      base.OnLostFocus(e);

      var form = FindForm();
      // IsDefault is cleared only when the form itself reports focus.
      if (form != null && form.Focused)
      {
        NotifyDefault(false);
      }

      // A Space press that focus leaves behind is dropped, so hover and mouse leave update the
      // state again.
      _keyPressed = false;
      // Losing focus always shows Normal, even for a button that is still marked default.
      ButtonState = CustomButtonState.Normal;
      OnStateChange(EventArgs.Empty);
    }

    protected override void OnEnabledChanged(EventArgs e)
    {
      base.OnEnabledChanged(e);

      // Disabled has its own fill and border colors in OnPaintBackground.
      ButtonState = Enabled 
        ? CustomButtonState.Normal 
        : CustomButtonState.Disabled;

      OnStateChange(EventArgs.Empty);
    }

    protected override void OnFontChanged(EventArgs e)
    {
      // The icon font is cleared before base runs, so any measure or paint triggered from there
      // recreates it at the new size.
      _iconFont?.Dispose();
      _iconFont = null;
      
      base.OnFontChanged(e);
      PerformLayout();
    }

    protected override void OnClick(EventArgs e)
    {
      // Clicks that did not come from a visible press are dropped. PerformClick then raises Click
      // through base.OnClick.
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

      // The second press of a double click is treated as one more click.
      Focus();
      PerformClick();
    }

    protected override bool ProcessMnemonic(char charCode)
    {
      // For example, Text "&Save" makes Alt+S click the button. Characters that are not mnemonics
      // go to the base.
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
      // New text changes the measured size and the drawn text.
      PerformLayout();
      Invalidate();
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
#pragma warning disable IDE0017
      // Base painting is not called. Instead the parent's background and foreground are drawn
      // under the button, so the corners outside the rounded path show the parent.
      Graphics g = e.Graphics;
#pragma warning restore IDE0017

      // Make a copy of the transform for when the HOT effect is smaller than the original control
      GraphicsContainer state = g.BeginContainer();

      // Get the bounds of the whole control and change the
      // translation for when we invoke the erase backgound code
      Rectangle rect = Bounds;
      // Bounds is in parent coordinates. Shifting by -Left,-Top lines the parent's drawing up with
      // this control's origin.
      g.TranslateTransform(-Left, -Top);

      PaintEventArgs pea = new PaintEventArgs(g, rect);
      
      // Call the paint background code inside the parent of the button
      InvokePaintBackground(Parent, pea);
      
      // Now the paint code
      InvokePaint(Parent, pea);

      // Restore the transform
      g.ResetTransform();
      // EndContainer restores the graphics state saved before the translation, so the fill below
      // uses client coordinates.
      g.EndContainer(state);

      // Don't forget the antialias for the smooth edges
      g.SmoothingMode = SmoothingMode.AntiAlias;
      g.CompositingQuality = CompositingQuality.HighQuality;
      g.InterpolationMode = InterpolationMode.HighQualityBilinear;

      // Inverted fills with the fore color.
      Color bg = _inverted ? ForeColor : BackColor;

      // Finally, we have to optimize the painting since we have differences when a button is pressed/hot/default/focused
      var buttonRect = ClientRectangle;
      Color border = _borderColor;
      int bw = _borderWidth;
      // For a default button the border color changes, and for example width 1 becomes 2.
      if (IsDefault)
      {
        border = StyleManager.DefaultBorderColor;
        bw = bw + 1;
      }

      // Hot replaces the default-button border entirely, both color and width.
      if (ButtonState == CustomButtonState.Hot)
      {
        bg = StyleManager.HotBackColor;
        border = _hotBorderColor;
        bw = _hotBorderWidth;
      }
      else if (ButtonState == CustomButtonState.Disabled)
      {
        // Disabled keeps the computed border width.
        bg = StyleManager.DisabledBackColor;
        border = StyleManager.DisabledBackColor.Darken(40);
      }

      // The pen is centered on the path. Insetting by the full width keeps the stroke inside the
      // control; for example, 100x32 with bw 2 gives a 96x28 path at (2,2).
      if (bw > 0)
      {
        buttonRect.Inflate(-bw, -bw);
      }

      // The same rounded path is both filled and stroked, so the fill and the border line up.
      using (GraphicsPath path = buttonRect.Rounded(CornerRadius))
      using (SolidBrush brush = new SolidBrush(bg))
      {
        g.FillPath(brush, path);

        if (bw > 0)
        {
          using (Pen pen = new Pen(border))
          {
            pen.Width = bw;
            g.DrawPath(pen, path);
          }
        }
      }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      // The glyph and text are drawn before base.OnPaint, so user Paint handlers draw on top of
      // them.
      DrawText(e.Graphics);
      base.OnPaint(e);
    }

    protected override void OnParentBackColorChanged(EventArgs e)
    {
      base.OnParentBackColorChanged(e);
      // The background copies parent pixels, so parent changes need a repaint.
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
      // Keeps an auto-rounded radius in step with the new height.
      AdjustCornerRadius();
    }

    #endregion

    #region Private Methods

    private void AdjustCornerRadius()
    {
      if (_autoRoundCorner)
      {
        // For example, a height of 32 gives radius 32. The field is set directly, so the
        // CornerRadius setter and its layout pass do not run.
        _cornerRadius = ClientSize.Height;
      }
      
      Invalidate();
    }

    private void DrawText(Graphics g)
    {
      Rectangle rect = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height);
      int ydiff = 0;
      int xdiff = 0;
      // Glyph and text use the opposite color of the fill, so inverting swaps both.
      Color fg = _inverted ? BackColor : ForeColor;

      if (ButtonState == CustomButtonState.Hot)
      {
        // Hot darkens the text color by Darken(50). Disabled instead derives it from the disabled
        // fill.
        fg = fg.Darken(50);
      }
      else if (ButtonState == CustomButtonState.Disabled)
      {
        fg = StyleManager.DisabledBackColor.Darken(30);
      }

      if (_iconType != IconType.None)
      {
        EnsureIconFontLoaded();

        Size iconSize = TextRenderer.MeasureText(g, _iconChar, _iconFont);
        Size textSize = TextRenderer.MeasureText(g, Text, Font);
        // The glyph starts centered, and each relation then moves it. For example, IconBeforeText
        // with width 103, glyph 16, text 60 and padding 8 gives xpos 43, xdiff 8+4 = 12, then xpos
        // -= 26+4, ending at 13.
        int xpos = (rect.Width - iconSize.Width) / 2;
        int ypos = (rect.Height - iconSize.Height) / 2;

        switch (_textIconRelation)
        {
          case TextIconRelation.IconAboveText:
            // Without text, the glyph stays centered and ydiff and xdiff stay 0.
            if (textSize.Height > 0)
            {
              ydiff = iconSize.Height / 2 + _iconPadding / 2;
              ypos -= (textSize.Height - _iconPadding) / 2 + _iconPadding / 2;
            }

            break;
          case TextIconRelation.TextAboveIcon:
            if (textSize.Height > 0)
            {
              ydiff = -(iconSize.Height / 2 + _iconPadding / 2);
              ypos += (textSize.Height - _iconPadding) / 2 + _iconPadding / 2;
            }

            break;
          case TextIconRelation.IconBeforeText:
            if (textSize.Width > 0)
            {
              xdiff = iconSize.Width / 2 + _iconPadding / 2;
              xpos -= (textSize.Width - _iconPadding) / 2 + _iconPadding / 2;
            }

            break;
          case TextIconRelation.TextBeforeIcon:
            if (textSize.Width > 0)
            {
              xdiff = -(iconSize.Width / 2 + _iconPadding / 2);
              xpos += (textSize.Width - _iconPadding) / 2 + _iconPadding / 2;
            }

            break;
        }

        // A one-pixel offset down and to the right, matching the text offset below, makes pressing
        // visible.
        if (ButtonState == CustomButtonState.Pressed)
        {
          xpos++;
          ypos++;
        }

        TextRenderer.DrawText(g, _iconChar, _iconFont, new Point(xpos, ypos), fg);
      }

      if (Focused && ShowFocusCues && TabStop)
      {
        var focusRect = rect;
        // Example: border 1, no Padding, radius 5. The inset is 3 horizontally and 5 vertically,
        // so 100x32 becomes 94x22 at (3,5).
        focusRect.Inflate(-GetHorizontalWhiteSpace(), -2 * (_borderWidth + Padding.Vertical) - 1);
        ControlPaint.DrawFocusRectangle(g, focusRect, ForeColor, BackColor);
      }

      // With no text, only the glyph and the focus rectangle are drawn.
      if (string.IsNullOrEmpty(Text))
      {
        return;
      }

      // Mirrors the border width chosen in OnPaintBackground, so the text stays inside the border.
      int bw = _borderWidth;
      if (IsDefault)
      {
        bw++;
      }

      if (ButtonState == CustomButtonState.Hot)
      {
        bw = _hotBorderWidth;
      }
      
      // xdiff and ydiff move the text rectangle without shrinking it, opening the gap beside the
      // glyph.
      Rectangle textRect = new Rectangle(
        rect.Left + Padding.Left + xdiff + bw,
        rect.Top + Padding.Top + ydiff + bw,
        rect.Width - Padding.Horizontal - 2 * bw,
        rect.Height - Padding.Vertical - 2 * bw);

      if (ButtonState == CustomButtonState.Pressed)
      {
        textRect.Offset(1, 1);
      }
      
      TextRenderer.DrawText(g, Text, Font, textRect, fg);
    }

    private void EnsureIconFontLoaded()
    {
      // Cached until OnFontChanged clears it.
      if (_iconFont == null)
      {
        _iconFont = FontAwesome.GetIconFont(Font.Size);
      }
    }

    private int GetHorizontalWhiteSpace()
    {
      // Example: border 1, no Padding, radius 5 gives 2+0+5/3 = 3, using integer division.
      return 2 * _borderWidth + Padding.Horizontal + _cornerRadius / 3;
    }

    private void OnStateChange(EventArgs e)
    {
      // For example, repeated mouse moves while Hot cause no extra repaints.
      if (ButtonState == _currentState)
      {
        return;
      }

      _currentState = ButtonState;
      Invalidate();
    }

    #endregion

    #region Properties
    /// <summary>
    /// Set only by the event handlers in this class, and read when painting.
    /// </summary>
    [Browsable(false)]
    public CustomButtonState ButtonState { get; private set; } = CustomButtonState.Normal;
    #endregion
  }
}
