using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace ElraRex
{
    /// <summary>
    /// The "..." of PartProperty.HexaFileName: picks an Intel HEX file. Cancel keeps the old value.
    /// </summary>
    class HexaFileLocationEditor : UITypeEditor
    {
        public
        override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
        public
        override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "Intel HEX (*.hex)|*.hex";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    return dlg.FileName;
                }
            }
            return value;
        }
    }
}
