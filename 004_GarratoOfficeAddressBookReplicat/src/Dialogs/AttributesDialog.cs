using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garrato.Office.AddressBookReplicator.Repositories;
using Garrato.Windows.Forms.Dialogs;

namespace Garrato.Office.Admin.UI.Dialogs
{
	/// <summary>
	/// Picks the replication attributes from those that fields.json lists, in the style of the
	/// LDAP dialog.
	/// </summary>
	public class AttributesDialog : Form
	{
		private readonly CheckedListBox FieldList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, BorderStyle = BorderStyle.None, IntegralHeight = false };

		private AttributesDialog()
		{
			var listPanel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(12, 10, 9, 10) };
			listPanel.Controls.Add(FieldList);

			GarratoDialogLayout.Arrange(this, "Replication Attributes", listPanel, new Size(400, 420));
		}

		/// <summary>
		/// Ticks the listed fields found in the comma-separated attributes. On OK, attributes keeps
		/// its unlisted and still ticked entries in their order, followed by the newly ticked ones.
		/// </summary>
		public static bool Select(IWin32Window owner, ref string attributes)
		{
			var fields = FieldConfigRepository.GetFieldConfig().ToList();
			var current = (attributes ?? "").Split(',').Select(a => a.Trim()).Where(a => a != "").ToList();

			using (var dialog = new AttributesDialog())
			{
				foreach (var field in fields)
				{
					dialog.FieldList.Items.Add($"{field.Label} ({field.Field})", current.Contains(field.Field, StringComparer.OrdinalIgnoreCase));
				}

				if (dialog.ShowDialog(owner) != DialogResult.OK)
				{
					return false;
				}

				var ticked = fields.Where((field, i) => dialog.FieldList.GetItemChecked(i)).Select(field => field.Field).ToList();
				var kept = current.Where(a => ticked.Contains(a, StringComparer.OrdinalIgnoreCase) || !fields.Any(field => string.Equals(field.Field, a, StringComparison.OrdinalIgnoreCase)));
				attributes = string.Join(",", kept.Concat(ticked.Where(t => !current.Contains(t, StringComparer.OrdinalIgnoreCase))));
				return true;
			}
		}
	}
}
