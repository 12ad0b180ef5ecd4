/*
 * A dialog that shows any object in a property grid for editing, with OK and Cancel buttons that
 * set the dialog result and are also bound to Enter and Escape. A caller passes the object in
 * through SetObject. The closing handler hides the window as the close goes ahead. Three private
 * helpers turn comma-separated text into a trimmed list of names, and the names into a collection
 * of category attributes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ElraRex
{
    public partial class FrmPartProperty : Form
    {

        private System.ComponentModel.IContainer components = null;
        public PropertyGrid pgridObject;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// 사용중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose( bool disposing )
        {
            // The container is disposed only on an explicit Dispose, not from the finalizer path.
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.pgridObject = new System.Windows.Forms.PropertyGrid();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // pgridObject
            // 
            this.pgridObject.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pgridObject.Location = new System.Drawing.Point(7, 9);
            this.pgridObject.Name = "pgridObject";
            this.pgridObject.Size = new System.Drawing.Size(319, 461);
            this.pgridObject.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnOK.Location = new System.Drawing.Point(7, 486);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(120, 31);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnCancel.Location = new System.Drawing.Point(200, 486);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 31);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FrmPartProperty
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(332, 521);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.pgridObject);
            this.Name = "FrmPartProperty";
            this.Text = "PartProperty";
            this.FormClosing += new FormClosingEventHandler(PartProperty_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion


        public 
        FrmPartProperty()
        {
            // Creates pgridObject and wires FormClosing, so it must run before SetObject uses the
            // grid.
            InitializeComponent();
        }

        private 
        void PartProperty_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Hide();
        }

        public 
        void SetObject(object _o)
        {
            try
            {
                // Any exception from assigning the object is shown in a message box titled with
                // the property name, and is not rethrown.
                pgridObject.SelectedObject = _o;
                pgridObject.Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "pgridObject.SelectedObject");
            }
        }

        /// <summary>
        /// Returns null for empty text; otherwise it removes every space and splits on commas, so
        /// "a, b,c" gives ["a","b","c"] and "a,,b" gives an empty middle entry.
        /// </summary>
        string[] ParseTextString(string textbox)
        {
            if (textbox.Length <= 0)
                return null;

            string _strTextBoxText = textbox.Replace(" ", "");
            return _strTextBoxText.Split(new Char[] { ',' });
        }

        /// <summary>
        /// Same parsing as ParseTextString, applied to the text box's current Text.
        /// </summary>
        string[] ParseTextBoxText(TextBox textbox)
        {
            if (textbox.Text.Length <= 0)
                return null;

            string _strTextBoxText = textbox.Text.Replace(" ", "");
            return _strTextBoxText.Split(new Char[] { ',' });
        }

        /// <summary>
        /// Makes one CategoryAttribute per name, in order; null input gives null, and an empty
        /// array gives an empty collection.
        /// </summary>
        AttributeCollection ParseAttributes(string[] categorynames)
        {
            if (categorynames == null)
                return null;

            Attribute[] _Attributes = new Attribute[categorynames.Length];
            for (int i = 0; i < categorynames.Length; i++)
                _Attributes[i] = new CategoryAttribute(categorynames[i]);

            return new AttributeCollection(_Attributes);
        }

        private
        void button1_Click(object sender, EventArgs e)
        {


        }
    }
}
