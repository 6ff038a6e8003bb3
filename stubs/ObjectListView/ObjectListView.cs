// Stand-in for the object list control, which no registry here serves: a ListView that shows
// one row per object, with one column per property named by the column's AspectName.
using System.Collections;
using System.Windows.Forms;

namespace Welbelix
{
    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }
    }

    public class ObjectListView : ListView
    {
        public ObjectListView()
        {
            View = View.Details;
            FullRowSelect = true;
            MultiSelect = false;
        }

        public object SelectedObject
        {
            get { return SelectedItems.Count > 0 ? SelectedItems[0].Tag : null; }
        }

        public void AddObject(object modelObject)
        {
            AddObjects(new[] { modelObject });
        }

        public void AddObjects(ICollection modelObjects)
        {
            foreach (object modelObject in modelObjects)
            {
                ListViewItem item = new ListViewItem { Tag = modelObject };
                for (int i = 0; i < Columns.Count; i++)
                {
                    OLVColumn column = Columns[i] as OLVColumn;
                    // Only direct public properties are read here, so a dotted or unknown
                    // AspectName gives empty text, whereas the real control follows dotted paths.
                    object value = column == null ? null : modelObject.GetType().GetProperty(column.AspectName)?.GetValue(modelObject);
                    string text = value == null ? "" : value.ToString();
                    if (i == 0) item.Text = text; else item.SubItems.Add(text);
                }
                Items.Add(item);
            }
        }

        public void ClearObjects()
        {
            Items.Clear();
        }
    }
}
