/*
 * Holds the editable settings of one circuit part and makes copies of them for new parts. A
 * property grid shows the settings through their Category, Description, Browsable and Editor
 * attributes. Voltage reads and writes StartVoltage on the part's PartsValue, and raises
 * m_bPartsValueChanged on each write. Copy starts from a shallow clone, then gives the copy its
 * own unit-name label, value object and pin list, so edits on one part don't reach another.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;


namespace ElraRex 
{
    class PartProperty
    {
        // 스킨 이름 : 파일 이름이며 CommonFunction으로 저장된다.
        public string m_strSkinName = "";
        public string SkinName
        {
            get { return ( m_strSkinName); }
            set { m_strSkinName = value; }
        }
        
        // UnitName : 부품을 아무리 많이 복사해도 공유되면 안되니까...
        private SELRALINDisplayString m_disUnitName = new SELRALINDisplayString();
        /// <summary>
        /// Replacing this object also changes what UnitName reads and writes, because UnitName goes
        /// through it.
        /// </summary>
        public SELRALINDisplayString DisUnitName
        {
            get { return (m_disUnitName); }
            set { m_disUnitName = value; }
        }
        public string UnitName
        {
            get { return (DisUnitName.Text); }
            set { DisUnitName.Text = value; }
        }

        /// <summary>
        /// A Point is a struct, so Copy's shallow clone already gives the copy its own location
        /// values.
        /// </summary>
        private System.Drawing.Point m_PartLocation = new System.Drawing.Point(5, 4);

        [Category("Display")]
        public System.Drawing.Point PartLocation
        {
            get { return (m_PartLocation); }
            set { m_PartLocation = value; }
        }


        private System.Drawing.Point m_PartShadowLocation = new System.Drawing.Point(-1, -1);
        public System.Drawing.Point PartShadowLocation
        {
            get { return (m_PartShadowLocation); }
            set { m_PartShadowLocation = value; }
        }


        // 이 칩에 사용되는 pin 개수
        private List<PartPin> m_PartPins = new List<PartPin>();
        public List<PartPin> PartPins
        {
            get { return m_PartPins; }
            set { m_PartPins = value; }
        }

        // pin 이름이 보이는지 아닌지
        private bool m_bVisiblePinName = true;

        [Category("Display")]
        public bool VisiblePinName
        {
            get { return m_bVisiblePinName; }
            set { m_bVisiblePinName = value; }
        }

        // 헥사 파일의 유효성 여부 : 유효하가가 안유효하거나
        // 필수 부품의 속성에는 없어도 된다.
        private bool m_bIsHexaFileGood = true;
        [Browsable(false)]
        public bool IsHexaFileGood
        {
            get { return m_bIsHexaFileGood; }
            set { m_bIsHexaFileGood = value;}
        }


        // 헥사 파일 이름 
        public string m_strHexaFileName = "";
        [Editor(typeof(HexaFileLocationEditor), typeof(System.Drawing.Design.UITypeEditor))]        
        [Category("관련 파일"), Description("사용할 헥사 파일을 선택해 주세요")]
        public string HexaFileName
        {
            set { m_strHexaFileName = value; }
            get { return (m_strHexaFileName); }
        }

        PartsValue m_PartsValue = new PartsValue();

        [Category("Value"), Description("Value")]
        public PartsValue oPartsValue
        {
            get { return m_PartsValue; }
            set { m_PartsValue = value;}
        }

        /// <summary>
        /// Starts true and is set again by the Voltage setter. Nothing in this class clears it, and
        /// Copy carries its current value over.
        /// </summary>
        public bool m_bPartsValueChanged = true;

        
        [Description("값 설정")]
        [Category("전압")]
        public double Voltage
        {
            get { return oPartsValue.StartVoltage; }
            set { oPartsValue.StartVoltage = value; m_bPartsValueChanged = true;  }
        }

        /// <summary>
        /// A copy for another part: the same settings, with a display string, value object and
        /// pins of its own, each pin with this one's name, number, place and length.
        /// </summary>
        public PartProperty Copy()
        {
            // MemberwiseClone keeps the runtime type, so a copy of an ATMEGA128Property stays one
            // and keeps ITest. Its reference fields still point at this part's objects until they
            // are replaced below.
            PartProperty ret = (PartProperty)MemberwiseClone();
            ret.DisUnitName = new SELRALINDisplayString();
            ret.DisUnitName.Location = DisUnitName.Location;
            ret.DisUnitName.Visible = DisUnitName.Visible;
            // Set after the new label exists, so the text lands in the copy's own object and not
            // in the shared one.
            ret.UnitName = UnitName;
            ret.oPartsValue = new PartsValue(oPartsValue);
            ret.PartPins = new List<PartPin>();
            foreach (PartPin pin in PartPins)
            {
                // Besides the unit name passed in, only Name, PinNum, PinLocation and Length are
                // carried over.
                PartPin copy = new PartPin(pin.UnitName);
                copy.Name = pin.Name;
                copy.PinNum = pin.PinNum;
                copy.PinLocation = pin.PinLocation;
                copy.Length = pin.Length;
                ret.PartPins.Add(copy);
            }
            return ret;
        }
    }

    /// <summary>
    /// Takes every setting and Copy from PartProperty and adds only ITest.
    /// </summary>
    class ATMEGA128Property : PartProperty
    {
        // 마이크로 컨트롤러 전용 속성이 필요하다면 ATMEGA128Property에 추가
        int iTest = 0;

        public int ITest
        {
            get { return iTest; }
            set { iTest = value; }
        }
    }

}
