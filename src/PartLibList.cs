/*
 * Builds one template of each part type, looks parts up by PartName, and hands back a new instance
 * of the matching type rather than the template itself. ToTreeView lists the template names, and
 * double-clicking a name raises eMouseDoubleClick with a freshly created part.
 */
using System.Collections.Generic;
using System.Windows.Forms;


namespace ElraRex
{
    class PartLibList
    {
        /// <summary>
        /// Templates that supply the names and types used by FindPart and ToTreeView.
        /// </summary>
        List<Part> m_Parts = new List<Part>();
        /// <summary>
        /// User controls kept apart from the Part templates; FindPart and ToTreeView do not search
        /// it.
        /// </summary>
        List<UserControl> m_Parts2 = new List<UserControl>();  //컨트럴만 넣어준다.

        TreeView m_treeview = new TreeView();
        /// <summary>
        /// The order of these calls sets the order of names in the tree, and decides which template
        /// wins if two share a name.
        /// </summary>
        public PartLibList()
        {
            AddATMEGA128();
            AddFND5101A();
            AddFND4401ASR2();
            AddCLCD_ABC016002E57();
            AddSwitch01();
            AddLed0();
            AddRegister();
            AddPower();
            AddControl();
        }

        public List<Part> Parts
        {
            get { return m_Parts; }
            set { m_Parts = value; }
        }

        public List<UserControl> Parts2
        {
            get { return m_Parts2; }
            set { m_Parts2 = value; }
        }
        
        //보드에 담당하는 부품을 리스트에 추가 한다.             
        private void AddATMEGA128()
        {
            PartATMEGA128 _part = new PartATMEGA128();
            Parts.Add(_part);
        }
        private void AddFND5101A()
        {
            PartFND5101A _part = new PartFND5101A();
            Parts.Add(_part);
        }
        private void AddFND4401ASR2()
        {
            PartFND4401ASR2 _part = new PartFND4401ASR2();
            Parts.Add(_part);
        }
        private void AddCLCD_ABC016002E57() 
        {
            PartCLCDABC016002E57 _part = new PartCLCDABC016002E57();
            Parts.Add(_part);
        }
        private void AddSwitch01()
        {
            PartSwitch01 _part = new PartSwitch01();
            Parts.Add(_part);
        }

        private void AddLed0()
        {
            PartLed1 _part = new PartLed1();
            Parts.Add(_part);
        }
        private void AddRegister()
        {
            PartRegister _part = new PartRegister();
            Parts.Add(_part);
        }
        private void AddPower()
        {
            PartPower _part = new PartPower();
            Parts.Add(_part);
        }
        private void AddControl()
        {
            SevenSegment _part = new SevenSegment();
            Parts2.Add(_part);
        }
        /// <summary>
        /// The first template whose name matches decides the type. A matching template of a type
        /// not listed below yields a PartBasicClass, and no match yields null.
        /// </summary>
        public Part FindPart(string _strName)
        {
            foreach (Part _part in Parts)
            {
                if (_part.PartName == _strName)
                {
                    if (_part is PartATMEGA128)
                    {
                        return new PartATMEGA128();
                    }
                    if (_part is PartFND5101A)
                    {
                        return new PartFND5101A();
                    }
                    if (_part is PartFND4401ASR2)
                    {
                        return new PartFND4401ASR2();
                    }
                    if (_part is PartCLCDABC016002E57)
                    {
                        return new PartCLCDABC016002E57();
                    }
                    if (_part is PartSwitch01)
                    {
                        return new PartSwitch01();
                    }
                    if (_part is PartLed1)
                    {
                        return new PartLed1();
                    }
                    if (_part is PartRegister)
                    {
                        return new PartRegister();
                    }
                    if (_part is PartPower)
                    {
                        return new PartPower();
                    }
                    return new PartBasicClass();
                }
            }
            return null;
        }

        /// <summary>
        /// Always returns null.
        /// </summary>
        public UserControl FindPart2(string _strName)
        {
            return null;
        }

        /// <summary>
        /// Builds a new tree on every call, with all names under one expanded Parts root; the
        /// double-click handler belongs to this list.
        /// </summary>
        public TreeView ToTreeView()
        {
            TreeView _tree = new TreeView();
            TreeNode _rootnode =  _tree.Nodes.Add("Parts");
            foreach (Part _part in Parts)
	        {
                _rootnode.Nodes.Add(_part.PartName);

	        }
            _rootnode.Expand(); 
            _tree.MouseDoubleClick += treeview_MouseDoubleClick;
            return _tree;
        }
        /// <summary>
        /// Looks up the selected node's text as a part name, so double-clicking the Parts root
        /// normally yields null as the part. The event fires only when it has subscribers.
        /// </summary>
        private void treeview_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TreeView _tree = sender as TreeView;
            if (_tree.SelectedNode == null)
            {
                return;
            }
            Part _part = FindPart(_tree.SelectedNode.Text);

            if(eMouseDoubleClick !=null)
            {
                eMouseDoubleClick(_part, e);
            }
            }
        public event eventMouseDoubleClick eMouseDoubleClick;
    }
}
