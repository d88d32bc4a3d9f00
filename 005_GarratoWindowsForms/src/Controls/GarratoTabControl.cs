using System.Drawing;
using System.Windows.Forms;

namespace Garrato.Windows.Forms.Controls
{
    /// <summary>
    /// The tab control that a GarratoTabSelector drives. Outside the designer its own headers are
    /// squeezed to nothing, since the selector shows them.
    /// </summary>
    public class GarratoTabControl : TabControl
    {
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            if (!DesignMode)
            {
                Appearance = TabAppearance.FlatButtons;
                SizeMode = TabSizeMode.Fixed;
                ItemSize = new Size(0, 1);
            }
        }
    }
}
