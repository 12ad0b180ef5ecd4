/*
 * Simulates an AVR-style 8-bit microcontroller as a part on a circuit grid. InitRun clears
 * program, register and data memory, loads the hex file and resets the port pins. Each DoWork call
 * then fetches the 16-bit word at NowPC and hands it, by its top four bits, to a ParseNibble
 * decoder. The decoder updates the register file, the byte data space and the SREG flags, moves
 * NowPC and sets UseCycle, and a timer step may then push NowPC and jump. Writes to port data
 * registers drive pin voltages through the matching direction register, and reads of pin registers
 * sample the pins that PORTs maps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic.PowerPacks;

namespace ElraRex {
    class PartATMEGA128 : Part {
        /// <summary>
        /// Data-space byte addresses of the I/O registers the simulator handles; SetDataSpace and
        /// GetDataSpace compare incoming addresses against these. I/O instructions reach them by
        /// adding 0x20 to their I/O address, so for example I/O address 0x18 becomes PORTB at 0x38.
        /// </summary>
        public enum ATMEGA128_PORT : byte {
            REG_SREG = 0x5F,
            REG_SPH = 0x5E,
            REG_SPL = 0x5D,
            REG_TIMSK = 0x57,
            REG_TCNT0 = 0x52,
            REG_OCR0 = 0x51,
            REG_EEARL = 0x3E,
            REG_EEDR = 0x3D,
            REG_EECR = 0x3C,

            /// <summary>
            /// Ports A to D each occupy three consecutive addresses in descending order: data
            /// register, direction register, input register. Port E sits lower at 0x23 to 0x21, and
            /// port F has only its input register at 0x20.
            /// </summary>
            PORTA = 0x3B,
            DDRA = 0x3A,
            PINA = 0x39,

            PORTB = 0x38,
            DDRB = 0x37,
            PINB = 0x36,

            PORTC = 0x35,
            DDRC = 0x34,
            PINC = 0x33,

            PORTD = 0x32,
            DDRD = 0x31,
            PIND = 0x30,

            PORTE = 0x23,
            DDRE = 0x22,
            PINE = 0x21,

            PINF = 0x20,

            /// <summary>
            /// Has the same value as PINE, so either name denotes address 0x21 when compared with a
            /// data-space address.
            /// </summary>
            PORT_SERVED = 0x21
        }
        public enum SREG_S : byte {
            I = 0b1000_0000,
            T = 0b0100_0000,
            H = 0b0010_0000,
            S = 0b0001_0000,
            V = 0b0000_1000,
            N = 0b0000_0100,
            Z = 0b0000_0010,
            C = 0b0000_0001
        }
        /// <summary>
        /// Each value is the bitwise complement of the same-named SREG_S mask, so AND-ing it into
        /// the status byte clears only that flag; for example 0b0101_0011 AND Z (0b1111_1101) gives
        /// 0b0101_0001.
        /// </summary>
        public enum SREG_C : byte {
            I = 0b0111_1111,
            T = 0b1011_1111,
            H = 0b1101_1111,
            S = 0b1110_1111,
            V = 0b1111_0111,
            N = 0b1111_1011,
            Z = 0b1111_1101,
            C = 0b1111_1110
        }
        /// <summary>
        /// Row index into PORTs; the six ports give the six rows of that table, each with eight bit
        /// columns.
        /// </summary>
        public enum PORTARRAY_NUM : int {
            A = 0,
            B = 1,
            C = 2,
            D = 3,
            E = 4,
            F = 5
        }
        /// <summary>
        /// Rolling window of addresses for EnQueueAddress; InitRun refills it with 100 zeros, so
        /// each enqueue paired with a dequeue keeps its length at 100.
        /// </summary>
        private Queue<int> m_pcQueue = new Queue<int>();

        /// <summary>
        /// Byte address of the instruction being executed, set to NowPC times two at the start of
        /// every DoWork because NowPC counts 16-bit words.
        /// </summary>
        private int avrPC;
        private int iT0counterTemp;

        /// <summary>
        /// Number of entries the constructor gives MemoryData and DataMemory and that InitRun
        /// clears; the loops run while i &lt; 0xFFFF, so the valid indices are 0 to 0xFFFE.
        /// </summary>
        readonly uint MAX_AVR_ADDRESS = 0xFFFF;
        /// <summary>
        /// NowPC counts 16-bit program words, so one step moves to the next word; two-word
        /// instructions such as LDS, STS, JMP and CALL either add it twice or jump.
        /// </summary>
        readonly int PC_STEP = 1;
        /// <summary>
        /// Size of the register file R0 to R31. Data-space addresses below this value are routed to
        /// ByteReg rather than DataMemory, and IN and OUT add it to their I/O address.
        /// </summary>
        readonly byte REG_COUNT = 32;
        /// <summary>
        /// Maps [port, bit] to an index in PartPins. Every skin method fills all 48 entries while
        /// it rebuilds the pin list, so GetPIN and the port branches of SetDataSpace can index any
        /// port whatever the skin.
        /// </summary>
        public byte[,] PORTs = new byte[6, 8];
        /// <summary>
        /// Register file of 32 bytes after construction. It is reached by index, so R26 to R31
        /// double as the X, Y and Z pointer pairs.
        /// </summary>
        private List<byte> m_byteReg = new List<byte>();
        /// <summary>
        /// Byte-addressed data space holding the I/O registers, SREG, the stack-pointer bytes and
        /// RAM. Indices below 32 exist in this list, but GetDataSpace and SetDataSpace send those
        /// addresses to ByteReg instead.
        /// </summary>
        private List<byte> m_byteDataSpace = new List<byte>();
        private Stack<uint> m_Stack = new Stack<uint>();
        #region Register
        public List<byte> ByteReg {
            get { return m_byteReg; }
            set { m_byteReg = value; }
        }
        public List<byte> DataMemory {
            get { return m_byteDataSpace; }
            set { m_byteDataSpace = value; }
        }
        public Stack<uint> oStack {
            get { return m_Stack; }
            set { m_Stack = value; }
        }
        #endregion
        #region Initialize
        /// <summary>
        /// Builds the default pin layout first, then sizes the memories. InitRun later overwrites
        /// these lists by index, so the entries appended here must exist before any run starts; a
        /// list shorter than MAX_AVR_ADDRESS would make those loops throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public PartATMEGA128() {
            PartName = "ATMEGA128";
            Skin0();

            // MemoryData gets 0xFFFF entries of 0xFFFFFFFF, ByteReg gets 32 zero registers and
            // DataMemory gets 0xFFFF zero bytes.
            for (int i = 0; i < MAX_AVR_ADDRESS; i++) {
                MemoryData.Add(0xFFFFFFFF);
            }
            for (int i = 0; i < REG_COUNT; i++) {
                ByteReg.Add(0x00);
            }
            for (int i = 0; i < MAX_AVR_ADDRESS; i++) {
                DataMemory.Add(0x00);
            }
        }
        #endregion
        /// <summary>
        /// The skin methods attach this to pin value input, but the body does nothing; input pins
        /// are only read when GetPIN samples them during a PINx read.
        /// </summary>
        private void partPin_ePartPinValueChanged(PartPin sender) {
        }
        #region Memory
        /// <summary>
        /// Reads the whole hex file into one string and passes it to ParseHexaData. An empty or
        /// null file name, or any exception while opening, reading or parsing, leaves
        /// IsHexaFileGood false and refreshes the view; DoWork then calls Refresh on every step but
        /// still executes whatever program memory holds.
        /// </summary>
        public void ReadHexaFile() {
            if (string.IsNullOrEmpty(PartGrid.HexaFileName)) {
                PartGrid.IsHexaFileGood = false;
                RefreshView();
                return;
            }
            try {
                // The using closes the file also when parsing throws.
                using (System.IO.StreamReader oSr = new System.IO.StreamReader(PartGrid.HexaFileName)) {
                    string codeBuffer = oSr.ReadToEnd();
                    ParseHexaData(codeBuffer);
                }
                // Reached only when ParseHexaData returns without throwing.
                PartGrid.IsHexaFileGood = true;
            }
            catch {
                PartGrid.IsHexaFileGood = false;
                RefreshView();
            }
        }
        #endregion

        #region method for simulation
        public bool GetBitStatus(uint _uiData, uint _bit) {
            return SELRALINUtils.GetBitStatus(_uiData, _bit);
        }
        public uint SetBitStatus(uint _uiData, uint _bit, bool _b) {
            return SELRALINUtils.SetBitStatus(_uiData, _bit, _b);
        }

        #region register set/get
        /// <summary>
        /// Writes one word of oMicom.ProgramMemory and keeps only the low 16 bits of the data:
        /// 0x1234ABCD stores 0xABCD. The address is cast to int and used directly as a word index.
        /// </summary>
        public void SetMemory(uint _addr, uint _data) {
            oMicom.ProgramMemory[(int)_addr] = (_data % 0x10000);
        }
        /// <summary>
        /// A pin counts as 1 when its voltage is above TTL_LOW_VOLTAGE, with bit i coming from pin
        /// i of the port.
        /// </summary>
        public byte GetPIN(PORTARRAY_NUM _ePort) {
            byte ret = 0;
            for (int i = 0; i < 8; ++i) {
                // Which pin a bit reads depends on the PORTs table that the current skin built;
                // for example, pins 0 and 3 above the threshold with the rest below give
                // 0b0000_1001.
                PartPin oPartPin = this.PartPins[PORTs[(int)_ePort, i]];
                if (oPartPin.ReadValue() > TTL_LOW_VOLTAGE)
                    ret |= Convert.ToByte((1 << i));
            }
            return ret;
        }
        /// <summary>
        /// GetDataSpace uses these shortcuts for the PINA, PINB and PINE addresses, and reads ports
        /// C, D and F by calling GetPIN directly.
        /// </summary>
        public byte GetPINA() {
            return GetPIN(PORTARRAY_NUM.A);
        }
        public byte GetPINB() {
            return GetPIN(PORTARRAY_NUM.B);
        }
        public byte GetPINE() {
            return GetPIN(PORTARRAY_NUM.E);
        }
        /// <summary>
        /// Writes one byte of the data space. Addresses 0 to 31 go to the register file, with the
        /// value reduced modulo 256. Every other address ends in DataMemory, and there the value
        /// must be 0 to 255, because Convert.ToByte throws OverflowException on anything larger. A
        /// write to PORTA through PORTE also drives that port's eight pins before the byte is
        /// stored.
        /// </summary>
        public void SetDataSpace(uint _REG, uint _value) {
            if (_REG < REG_COUNT) { // 0~31 : Reg R00~R31
                SetRegValue(_REG, _value);
                return;
            }

            // Above 0xFF no port address can match, so this write and the one at the end of the
            // method store the same byte.
            if (_REG > 0xFF) {
                DataMemory[(int)_REG] = Convert.ToByte(_value);
            }
            #region set DDR
            // A PORTx write drives pins from the stored direction register, read back through
            // GetDataSpace. For each bit i, if DDR bit i is 1 the pin gets TTL_HIGH_5V or
            // TTL_LOW_0V according to bit i of the value; otherwise it gets 0. With DDRA = 0x0F
            // and PORTA written as 0xA5, bits 0 and 2 go high, bits 1 and 3 go low and bits 4 to 7
            // get 0. Writing DDRx afterward only stores the byte, so the pins change at the next
            // PORTx write.
            if ((uint)ATMEGA128_PORT.PORTA == _REG) {
                byte byteDDRA = GetDataSpace((uint)ATMEGA128_PORT.DDRA);
                for (int i = 0; i < 8; i++) {
                    PartPin oPartPin = this.PartPins[this.PORTs[(int)PORTARRAY_NUM.A, i]];
                    double dVoltage = 0;
                    if (GetBitStatus(byteDDRA, (uint)i)) {
                        dVoltage = ((((_value >> i) & 0x01) == 0x01) ? Convert.ToDouble(Properties.Resources.TTL_HIGH_5V) : Convert.ToDouble(Properties.Resources.TTL_LOW_0V));
                        oPartPin.TxPartsValue.StartVoltage = dVoltage;
                        oPartPin.SetValue(dVoltage);
                    } else {
                        dVoltage = 0;
                        oPartPin.TxPartsValue.StartVoltage = dVoltage;
                        oPartPin.SetValue(dVoltage);
                    }
                }
            } else if ((uint)ATMEGA128_PORT.PORTB == _REG) {
                // Ports B to E repeat the port A logic with their own DDR address and PORTs row,
                // so a change to one branch has to be repeated in the other four.
                byte byteDDRB = GetDataSpace((uint)ATMEGA128_PORT.DDRB);
                for (int i = 0; i < 8; i++) {
                    PartPin oPartPin = this.PartPins[this.PORTs[(int)PORTARRAY_NUM.B, i]];
                    double dVoltage = 0;
                    if (GetBitStatus(byteDDRB, (uint)i)) {
                        dVoltage = ((((_value >> i) & 0x01) == 0x01) ? Convert.ToDouble(Properties.Resources.TTL_HIGH_5V) : Convert.ToDouble(Properties.Resources.TTL_LOW_0V));
                        oPartPin.TxPartsValue.StartVoltage = dVoltage;
                        oPartPin.SetValue(dVoltage);
                    } else {
                        dVoltage = 0;
                        oPartPin.TxPartsValue.StartVoltage = dVoltage;
                        oPartPin.SetValue(dVoltage);
                    }
                }
            } else if ((uint)ATMEGA128_PORT.PORTC == _REG) {
                byte byteDDRC = GetDataSpace((uint)ATMEGA128_PORT.DDRC);
                for (int i = 0; i < 8; i++) {
                    PartPin oPartPin = this.PartPins[this.PORTs[(int)PORTARRAY_NUM.C, i]];
                    double dVoltage = 0;
                    if (GetBitStatus(byteDDRC, (uint)i)) {
                        dVoltage = ((((_value >> i) & 0x01) == 0x01) ? Convert.ToDouble(Properties.Resources.TTL_HIGH_5V) : Convert.ToDouble(Properties.Resources.TTL_LOW_0V));
                        oPartPin.TxPartsValue.StartVoltage = dVoltage;
                        oPartPin.SetValue(dVoltage);
                    } else {
                        dVoltage = 0;
                        oPartPin.TxPartsValue.StartVoltage = dVoltage;
                        oPartPin.SetValue(dVoltage);
                    }
                }
            } else if ((uint)ATMEGA128_PORT.PORTD == _REG) {
                byte byteDDRD = GetDataSpace((uint)ATMEGA128_PORT.DDRD);
                for (int i = 0; i < 8; i++) {
                    PartPin oPartPin = this.PartPins[this.PORTs[(int)PORTARRAY_NUM.D, i]];
                    double dVoltage = 0;
                    if (GetBitStatus(byteDDRD, (uint)i)) {
                        dVoltage = ((((_value >> i) & 0x01) == 0x01) ? Convert.ToDouble(Properties.Resources.TTL_HIGH_5V) : Convert.ToDouble(Properties.Resources.TTL_LOW_0V));
                        oPartPin.TxPartsValue.StartVoltage = dVoltage;
                        oPartPin.SetValue(dVoltage);
                    } else {
                        dVoltage = 0;
                        oPartPin.TxPartsValue.StartVoltage = dVoltage;
                        oPartPin.SetValue(dVoltage);
                    }
                }
            } else if ((uint)ATMEGA128_PORT.PORTE == _REG) {
                byte byteDDRE = GetDataSpace((uint)ATMEGA128_PORT.DDRE);
                for (int i = 0; i < 8; i++) {
                    PartPin oPartPin = this.PartPins[this.PORTs[(int)PORTARRAY_NUM.E, i]];
                    double dVoltage = 0;
                    if (GetBitStatus(byteDDRE, (uint)i)) {
                        dVoltage = ((((_value >> i) & 0x01) == 0x01) ? Convert.ToDouble(Properties.Resources.TTL_HIGH_5V) : Convert.ToDouble(Properties.Resources.TTL_LOW_0V));
                        oPartPin.TxPartsValue.StartVoltage = dVoltage;
                        oPartPin.SetValue(dVoltage);
                    } else {
                        dVoltage = 0;
                        oPartPin.TxPartsValue.StartVoltage = dVoltage;
                        oPartPin.SetValue(dVoltage);
                    }
                }
            }
            #endregion
            // The stored byte is what later reads of PORTx, DDRx, SREG and SPH/SPL return, since
            // GetDataSpace reads those addresses from DataMemory.
            DataMemory[(int)_REG] = Convert.ToByte(_value);
        }
        /// <summary>
        /// Reads mirror SetDataSpace. Registers come from ByteReg, and the PINx registers sample
        /// the live pins rather than stored memory.
        /// </summary>
        public byte GetDataSpace(uint _REG) {
            // Addresses 0 to 31 read the register file, so for example address 26 returns R26, the
            // low byte of X.
            if (_REG < REG_COUNT) { // 0~31 : Reg R00~R31
                return GetRegValue(_REG);
            }

            // From 0x100 upward the data space is plain memory with no side effects on read.
            if (_REG > 0xFF) {
                return DataMemory[(int)_REG];
            }
            
            // Each PINx read samples the live pin voltages, so the result reflects the circuit at
            // the moment of the read rather than any byte stored at that address.
            if (_REG == (uint)ATMEGA128_PORT.PINA) {
                return GetPINA();
            } else if (_REG == (uint)ATMEGA128_PORT.PINB) {
                return GetPINB();
            } else if (_REG == (uint)ATMEGA128_PORT.PINC) {
                return GetPIN(PORTARRAY_NUM.C);
            } else if (_REG == (uint)ATMEGA128_PORT.PIND) {
                return GetPIN(PORTARRAY_NUM.D);
            } else if (_REG == (uint)ATMEGA128_PORT.PINE) {
                // Only the PINE read also writes its sample back into DataMemory before returning
                // it, so DataMemory at 0x21 holds the last PINE sample.
                DataMemory[(int)ATMEGA128_PORT.PINE] = GetPINE();
                return DataMemory[(int)ATMEGA128_PORT.PINE];
            } else if (_REG == (uint)ATMEGA128_PORT.PINF) {
                return GetPIN(PORTARRAY_NUM.F);
            } else if ((_REG == (byte)ATMEGA128_PORT.REG_SPH) ||
                        (_REG == (byte)ATMEGA128_PORT.REG_SPL)) {
                // The stack-pointer bytes and SREG are returned as stored; StackPointer and Flag
                // depend on this path.
                return DataMemory[(int)_REG];
            } else if (_REG == (byte)ATMEGA128_PORT.REG_SREG) {
                return DataMemory[(int)_REG];
            } else {
                // Every case here, and the final return, yields the stored byte, so any address
                // from 32 to 0xFF that is not a pin register reads back what was last written to
                // it.
                switch ((ATMEGA128_PORT)_REG) {
                case ATMEGA128_PORT.REG_EEARL:
                case ATMEGA128_PORT.REG_EEDR:
                #region DDRx : Data Direction Register
                case ATMEGA128_PORT.DDRA:
                case ATMEGA128_PORT.DDRB:
                case ATMEGA128_PORT.DDRD:
                #endregion
                #region PORTx : Data Register
                case ATMEGA128_PORT.PORTA:
                case ATMEGA128_PORT.PORTB:
                case ATMEGA128_PORT.PORTD:
                #endregion
                #region PINx : Input Pins
                case ATMEGA128_PORT.PINA:
                case ATMEGA128_PORT.PINB:
                case ATMEGA128_PORT.PIND:
                    return DataMemory[(int)_REG];
                #endregion
                }
            }

            return DataMemory[(int)_REG];
        }
        /// <summary>
        /// Convert.ToByte throws OverflowException for indices above 255, and any index above 31 is
        /// outside ByteReg.
        /// </summary>
        public byte GetRegValue(uint _REG) {
            return ByteReg[Convert.ToByte(_REG)];
        }
        public byte GetRegValue(byte _REG) {
            return ByteReg[_REG];
        }
        /// <summary>
        /// Reduces the value modulo 256, so results of uint arithmetic that wrapped below zero land
        /// on the right byte: 0x10 - 0x20 gives 0xFFFFFFF0, which is stored as 0xF0. Many
        /// arithmetic decoders depend on this instead of masking the result themselves.
        /// </summary>
        public void SetRegValue(byte _REG, uint _value) {
            ByteReg[_REG] = Convert.ToByte(_value % 0x0100);
        }
        public void SetRegValue(uint _REG, uint _value) {
            // The cast keeps the low eight bits of the index, so an index of 257 addresses R1.
            SetRegValue((byte)_REG, _value % 0x0100);
        }
        /// <summary>
        /// Stores the byte as given; the two byte-valued overloads are chosen when the caller
        /// already holds a byte, as in MOV, LPM and SWAP.
        /// </summary>
        public void SetRegValue(uint _REG, byte _value) {
            ByteReg[(byte)_REG] = _value;
        }
        public void SetRegValue(byte _REG, byte _value) {
            ByteReg[_REG] = _value;
        }
        /// <summary>
        /// Combines SPH as the high byte and SPL as the low byte: SPH 0x10 and SPL 0xFF read as
        /// 0x10FF. The setter writes both halves through SetDataSpace, so --StackPointer from
        /// 0x1100 leaves SPH 0x10 and SPL 0xFF. After InitRun both bytes are 0 until the program
        /// writes them.
        /// </summary>
        public uint StackPointer {
            get {
                uint ret = GetDataSpace((byte)ATMEGA128_PORT.REG_SPH);
                ret <<= 0x08;
                ret += GetDataSpace((byte)ATMEGA128_PORT.REG_SPL);

                return ret;
            }
            set {
                SetDataSpace((uint)ATMEGA128_PORT.REG_SPH, Convert.ToByte((value >> 0x08) & 0x00FF));
                SetDataSpace((uint)ATMEGA128_PORT.REG_SPL, Convert.ToByte(value & 0x00FF));
            }
        }
        /// <summary>
        /// Stores the low byte at the current stack pointer and then moves the pointer down by one,
        /// so the pointer names the next free byte. Pushing the low and then the high byte of
        /// 0x0123 with SP at 0x10FF puts 0x23 at 0x10FF and 0x01 at 0x10FE, and leaves SP at
        /// 0x10FD.
        /// </summary>
        public void StackPush(uint _data) {
            DataMemory[(int)StackPointer] = (byte)(_data);
            --StackPointer;
        }
        /// <summary>
        /// Same as the uint overload; the cast keeps only the low byte of the value.
        /// </summary>
        public void StackPush(int _data) {
            DataMemory[(int)StackPointer] = (byte)(_data);
            --StackPointer;
        }
        /// <summary>
        /// 스택에 들여보낸 값을 빼낸다.
        /// </summary>
        /// <returns>스택에서 빼낸 값도 리턴</returns>
        public uint StackPop() {
            // Pre-increments to mirror the post-decrement in StackPush, so bytes come back in
            // reverse order of pushing. Continuing the StackPush example, the first pop moves SP
            // to 0x10FE and returns 0x01, and the second moves it to 0x10FF and returns 0x23.
            ++StackPointer;
            uint ret = DataMemory[(int)StackPointer];
            return ret & 0x00FF;
        }

        #region FlagRegister
        public void SetFlagHSVNZC(bool bH, bool bS, bool bV, bool bN, bool bZ, bool bC) {
            byte oRegSREG = Flag;
            if (bH)
                oRegSREG |= (byte)SREG_S.H;
            else
                oRegSREG &= (byte)SREG_C.H;
            if (bS)
                oRegSREG |= (byte)SREG_S.S;
            else
                oRegSREG &= (byte)SREG_C.S;
            if (bV)
                oRegSREG |= (byte)SREG_S.V;
            else
                oRegSREG &= (byte)SREG_C.V;
            if (bN)
                oRegSREG |= (byte)SREG_S.N;
            else
                oRegSREG &= (byte)SREG_C.N;
            if (bZ)
                oRegSREG |= (byte)SREG_S.Z;
            else
                oRegSREG &= (byte)SREG_C.Z;
            if (bC)
                oRegSREG |= (byte)SREG_S.C;
            else
                oRegSREG &= (byte)SREG_C.C;

            Flag = oRegSREG;
        }
        /// <summary>
        /// ATMEGA128_SREG
        /// </summary>
        public byte Flag {
            // Flag goes through GetDataSpace and SetDataSpace, while the single-flag properties
            // below read and write DataMemory at the same index; SREG is not a port address, so
            // both paths touch the same stored byte.
            get {
                return GetDataSpace(Convert.ToByte(ATMEGA128_PORT.REG_SREG));
            }
            set {
                SetDataSpace(Convert.ToByte(ATMEGA128_PORT.REG_SREG), value);
            }
        }
        public bool FlagI {
            get {
                return (GetDataSpace(Convert.ToByte(ATMEGA128_PORT.REG_SREG)) & (byte)(SREG_S.I)) == (byte)(SREG_S.I);
            }
            set {
                // Convert.ToInt16 turns the enum into its numeric address, 0x5F, which then serves
                // as the list index.
                if (value)
                    DataMemory[Convert.ToInt16(ATMEGA128_PORT.REG_SREG)] |= (byte)(SREG_S.I);
                else
                    DataMemory[Convert.ToInt16(ATMEGA128_PORT.REG_SREG)] &= (byte)(SREG_C.I);
            }
        }
        /// <summary>
        /// FlagT through FlagC each test or change one bit of DataMemory[0x5F], using the SREG_S
        /// mask to set and the SREG_C mask to clear. Each setter call is a read-modify-write, so
        /// two flags assigned in sequence both survive.
        /// </summary>
        public bool FlagT {
            get {
                return (DataMemory[Convert.ToInt16(ATMEGA128_PORT.REG_SREG)] & (byte)SREG_S.T) == (byte)SREG_S.T;
            }
            set {
                if (value)
                    DataMemory[Convert.ToInt16(ATMEGA128_PORT.REG_SREG)] |= (byte)SREG_S.T;
                else
                    DataMemory[Convert.ToInt16(ATMEGA128_PORT.REG_SREG)] &= (byte)SREG_C.T;
            }
        }
        public bool FlagH {
            get {
                return (DataMemory[Convert.ToInt16(ATMEGA128_PORT.REG_SREG)] & (byte)SREG_S.H) == (byte)SREG_S.H;
            }
            set {
                if (value)
                    DataMemory[Convert.ToInt16(ATMEGA128_PORT.REG_SREG)] |= (byte)SREG_S.H;
                else
                    DataMemory[Convert.ToInt16(ATMEGA128_PORT.REG_SREG)] &= (byte)SREG_C.H;
            }
        }
        public bool FlagS {
            get {
                return (DataMemory[Convert.ToInt16(ATMEGA128_PORT.REG_SREG)] & (byte)SREG_S.S) == (byte)SREG_S.S;
            }
            set {
                if (value)
                    DataMemory[Convert.ToInt16(ATMEGA128_PORT.REG_SREG)] |= (byte)SREG_S.S;
                else
                    DataMemory[Convert.ToInt16(ATMEGA128_PORT.REG_SREG)] &= (byte)SREG_C.S;
            }
        }
        public bool FlagV {
            get {
                return (DataMemory[Convert.ToInt16(ATMEGA128_PORT.REG_SREG)] & (byte)SREG_S.V) == (byte)SREG_S.V;
            }
            set {
                if (value)
                    DataMemory[Convert.ToInt16(ATMEGA128_PORT.REG_SREG)] |= (byte)SREG_S.V;
                else
                    DataMemory[Convert.ToInt16(ATMEGA128_PORT.REG_SREG)] &= (byte)SREG_C.V;
            }
        }
        public bool FlagN {
            get {
                return (DataMemory[Convert.ToInt16(ATMEGA128_PORT.REG_SREG)] & (byte)SREG_S.N) == (byte)SREG_S.N;
            }
            set {
                if (value)
                    DataMemory[Convert.ToInt16(ATMEGA128_PORT.REG_SREG)] |= (byte)SREG_S.N;
                else
                    DataMemory[Convert.ToInt16(ATMEGA128_PORT.REG_SREG)] &= (byte)SREG_C.N;
            }
        }
        public bool FlagZ {
            get {
                return (DataMemory[Convert.ToInt16(ATMEGA128_PORT.REG_SREG)] & (byte)SREG_S.Z) == (byte)SREG_S.Z;
            }
            set {
                if (value)
                    DataMemory[Convert.ToInt16(ATMEGA128_PORT.REG_SREG)] |= (byte)SREG_S.Z;
                else
                    DataMemory[Convert.ToInt16(ATMEGA128_PORT.REG_SREG)] &= (byte)SREG_C.Z;
            }
        }
        public bool FlagC {
            get {
                return (DataMemory[Convert.ToInt16(ATMEGA128_PORT.REG_SREG)] & (byte)SREG_S.C) == (byte)SREG_S.C;
            }
            set {
                if (value)
                    DataMemory[Convert.ToInt16(ATMEGA128_PORT.REG_SREG)] |= (byte)SREG_S.C;
                else
                    DataMemory[Convert.ToInt16(ATMEGA128_PORT.REG_SREG)] &= (byte)SREG_C.C;
            }
        }
        #endregion

        #region xyz 레지스터
        /// <summary>
        /// 일부 명령에서는 R27:R26을 인덱스 레지스터로
        /// 참조한다.
        /// </summary>
        public uint RegisterX {
            // Joins R27 as the high byte and R26 as the low byte: R27 = 0x01 and R26 = 0x20 give X
            // = 0x0120. The setter splits any value back the same way and keeps only its low 16
            // bits, so X += 1 from 0xFFFF wraps to 0x0000.
            get {
                uint ret = (uint)ByteReg[27] << 0x08;
                ret |= ByteReg[26];
                return ret;
            }
            set {
                ByteReg[27] = Convert.ToByte((value >> 8) & 0x00FF);
                ByteReg[26] = Convert.ToByte((value) & 0x00FF);
            }
        }
        /// <summary>
        /// 일부 명령에서는 R29:R28을 인덱스 레지스터로
        /// 참조한다.
        /// </summary>
        public uint RegisterY {
            // Same split as X, using R29:R28; LDD and STD add their displacement to this value,
            // and the post-increment and pre-decrement forms write it back.
            get {
                uint ret = (uint)ByteReg[29] << 0x08;
                ret |= ByteReg[28];
                return ret;
            }
            set {
                ByteReg[29] = Convert.ToByte((value >> 8) & 0x00FF);
                ByteReg[28] = Convert.ToByte((value) & 0x00FF);
            }
        }
        /// <summary>
        /// 일부 명령에서는 R31:R30을 인덱스 레지스터로
        /// 참조한다.
        /// </summary>
        public uint RegisterZ {
            // Same split as X, using R31:R30. Besides data addressing, LPM uses Z as a byte
            // address into program memory, where bit 0 picks the byte within a word.
            get {
                uint ret = (uint)ByteReg[31] << 0x08;
                ret |= ByteReg[30];
                return ret;
            }
            set {
                ByteReg[31] = Convert.ToByte((value >> 8) & 0x00FF);
                ByteReg[30] = Convert.ToByte((value) & 0x00FF);
            }
        }
        #endregion

        /// <summary>
        /// Converts to a byte first, so an argument above 255 makes Convert.ToByte throw
        /// OverflowException.
        /// </summary>
        public bool CheckFlagV(uint _uiResult) {
            return CheckFlagV(Convert.ToByte(_uiResult));
        }
        public bool CheckFlagV(byte _byteResult) {
            // True only when the byte is exactly 0x7F: bit 7 clear and bits 0 to 6 all set.
            if ((!Convert.ToBoolean((_byteResult) & (0b1000_0000))) &&
                (Convert.ToBoolean((_byteResult) & (0b0100_0000))) &&
                (Convert.ToBoolean((_byteResult) & (0b0010_0000))) &&
                (Convert.ToBoolean((_byteResult) & (0b0001_0000))) &&
                (Convert.ToBoolean((_byteResult) & (0b0000_1000))) &&
                (Convert.ToBoolean((_byteResult) & (0b0000_0100))) &&
                (Convert.ToBoolean((_byteResult) & (0b0000_0010))) &&
                (Convert.ToBoolean((_byteResult) & (0b0000_0001))))
                return true;
            return false;
        }

        /// <summary>
        /// Extracts the five-bit destination register from bits 8 to 4 of an instruction word. For
        /// ADD R1, R2, encoded as 0x0C12, the modulo keeps 0x012 and dividing by 16 gives 1.
        /// </summary>
        private uint GetRegD1(uint _wdData) {
            _wdData %= 0b0100_0000_0000;
            return (_wdData / 0b0000_0001_0000) % 32;
        }

        /// <summary>
        /// Builds the five-bit source register from bits 3 to 0, with bit 9 as its high bit. For
        /// 0x0C12 this gives 2; for 0x0E12, where bit 9 is set, the low bits give 2 and adding 16
        /// gives R18.
        /// </summary>
        private uint GetRegR2(uint _wdData) {
            _wdData %= 0b0100_0000_0000;
            uint ret = _wdData % 0b1_0000;
            if (GetBitStatus(_wdData, 9))
                ret += 16;
            return ret;
        }
        #endregion
        #endregion
        #region method for PartGrid
        /// <summary>
        /// The part is its own only shape, so the grid receives a one-element array.
        /// </summary>
        public override Microsoft.VisualBasic.PowerPacks.Shape[] GetAllShape() {
            List<Microsoft.VisualBasic.PowerPacks.Shape> ret = new List<Shape>();

            ret.Add(this);
            return ret.ToArray();
        }

        public override void SetParent(ShapeContainer _c) {
            this.Parent = _c;
        }
        #region override for DoWork()
        /// <summary>
        /// Clears program memory, the register file and data memory (to 0) before loading the
        /// hex file, so nothing from a previous run survives.
        /// </summary>
        public override void InitRun() {
            #region 초기화 섹션

            for (int i = 0; i < MAX_AVR_ADDRESS; i++) {
                MemoryData[i] = 0xFFFFFFFF;
            }
            for (int i = 0; i < REG_COUNT; i++) {
                ByteReg[i] = 0x00;
            }
            for (int i = 0; i < MAX_AVR_ADDRESS; i++) {
                DataMemory[i] = 0b0000_0000;
            }
            System.Diagnostics.Trace.Write("128 Init");
            #endregion

            ReadHexaFile();
            oMicom.InitRun();

            // Pre-fills the PC history so EnQueueAddress can add and remove one entry and keep a
            // fixed window of 100; a run before this one leaves its entries, so they go first.
            m_pcQueue.Clear();
            for (int i = 0; i < 100; i++) {
                m_pcQueue.Enqueue(0);
            }

            #region PORT Clear
            // Calls Clear on the TxPartsValue of every pin that PORTs maps, six ports by eight
            // bits, whichever skin is active.
            foreach (PORTARRAY_NUM ePort in Enum.GetValues(typeof(PORTARRAY_NUM))) {
                for (int i = 0; i < 8; ++i) {
                    PartPins[PORTs[Convert.ToInt16(ePort), i]].TxPartsValue.Clear();
                }
            }
            #endregion

        }

        public override void SetSkinNumber(int _num) {
        }

        /// <summary>
        /// Stores the name and rebuilds the pins for it. Default, Basic, empty or null give Skin0;
        /// PC_PD gives Skin1; PC_PE gives Skin_PC_PE; PORTE gives Skin_PORTE; any other name also
        /// gives Skin0. The comparisons are case-sensitive, so a name that differs only in case
        /// falls to the final else.
        /// </summary>
        public override void SetSkinName(string _strName) {
            PartGrid.SkinName = _strName;
            System.Diagnostics.Trace.Write("[ATMEGA128] SkinName: " + _strName);
            if (("Default" == PartGrid.SkinName) ||
                ("Basic" == PartGrid.SkinName) ||
                (string.IsNullOrEmpty(PartGrid.SkinName)))
                Skin0();
            else if ("PC_PD" == PartGrid.SkinName)
                Skin1();
            else if ("PC_PE" == PartGrid.SkinName)
                Skin_PC_PE();
            else if ("PORTE" == PartGrid.SkinName)
                Skin_PORTE();
            else
                Skin0();
        }

        /// <summary>
        /// Formats one register for trace output, producing text like , R6: 1F when R6 holds 0x1F;
        /// the hex value is not zero-padded.
        /// </summary>
        public string R(uint _r) {
            return ", R" + _r + ": " + GetRegValue(_r).ToString("X");
        }
        #endregion
        #endregion

        /// <summary>명령 하나를 실행하고 사용한 클럭 수를 리턴</summary>
        public override int DoWork() {
            avrPC = NowPC * 2;
            // A missing or unreadable hex file only triggers a redraw here; the step still runs on
            // whatever program memory holds.
            if (!PartGrid.IsHexaFileGood)
                Refresh();
            // Each decoder that handles its word sets UseCycle and moves NowPC. Words that reach
            // only a trace branch leave both alone, so DoWork returns 0 and the next call fetches
            // the same word again.
            UseCycle = 0;

            if (NowPC == 0x13f) {
                System.Diagnostics.Trace.Write("[ATMEGA]PC:" + NowPC.ToString("X") + R(6) + R(7) + R(4) + R(5) + R(31) + R(30));
            }
            // Records the address of the word about to run before any decoder moves NowPC.
            oMicom.BeforePC = NowPC;
            uint uiData = oMicom.ProgramMemory[NowPC];
            // Dividing by 0x1000 leaves the top four bits of a 16-bit word, which pick one of
            // sixteen decoders: 0xEA05 gives 14 and goes to ParseNibbleE. A program word wider
            // than 16 bits gives a value above 15 and only writes a trace line.
            byte byteNib = Convert.ToByte((uiData / 0b0100_0000_0000_00) % 0x100);
            if (0 == byteNib) {
                ParseNibble0(uiData);
            } else if (1 == byteNib) {
                ParseNibble1(uiData);
            } else if (2 == byteNib) {
                ParseNibble2(uiData);
            } else if (3 == byteNib) {
                ParseNibble3(uiData);
            } else if (4 == byteNib) {
                ParseNibble4(uiData);
            } else if (5 == byteNib) {
                ParseNibble5(uiData);
            } else if (6 == byteNib) {
                ParseNibble6(uiData);
            } else if (7 == byteNib) {
                ParseNibble7(uiData);
            } else if (8 == byteNib) {
                ParseNibble8(uiData);
            } else if (9 == byteNib) {
                ParseNibble9(uiData);
            } else if (10 == byteNib) {
                ParseNibbleA(uiData);
            } else if (11 == byteNib) {
                ParseNibbleB(uiData);
            } else if (12 == byteNib) {
                ParseNibbleC(uiData);
            } else if (13 == byteNib) {
                ParseNibbleD(uiData);
            } else if (14 == byteNib) {
                ParseNibbleE(uiData);
            } else if (15 == byteNib) {
                ParseNibbleF(uiData);
            } else if (0xFF == byteNib) {
                System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청]Nibble:" + byteNib.ToString("X"));
            } else {
                System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청]Nibble:" + byteNib.ToString("X"));
            }
            #region 타이머0 비교 인터럽트
            if (FlagI) {
                if (++iT0counterTemp > 2000) {
                    uint T0 = GetDataSpace((uint)ATMEGA128_PORT.REG_TCNT0);
                    T0++;
                    SetDataSpace((uint)ATMEGA128_PORT.REG_TCNT0, T0 % 256);
                    if (GetBitStatus(GetDataSpace((uint)ATMEGA128_PORT.REG_TIMSK), 1)) {
                        if (GetDataSpace((uint)ATMEGA128_PORT.REG_TCNT0) == GetDataSpace((uint)ATMEGA128_PORT.REG_OCR0)) {
                            System.Diagnostics.Trace.Write("timer NowPC:" + NowPC.ToString("X"));
                            uint oldPC = (uint)NowPC;
                            StackPush(oldPC & 0xFF);
                            StackPush((oldPC >> 8) & 0xFF);

                            NowPC = (int)ATMEGA128_IS_ADDR.TIMER0_COMP;
                            SetDataSpace((byte)ATMEGA128_PORT.REG_TCNT0, 0);
                        }
                    }
                    iT0counterTemp = 0;
                }
            }
            #endregion

            return UseCycle;
        }
        #region method
        public override void ReConnected(PartPin _p) {
        }
        /// <summary>
        /// 0000 : NOP, MOVW, CPC, SBC, ADD(LSL)
        /// </summary>
        /// <param name="_uiData">값</param>
        public void ParseNibble0(uint _uiData) {
            // Bits 11 and 10 split the range 0x0000 to 0x0FFF into four groups; 0x0C12 gives 3,
            // the ADD group.
            uint byWord = (_uiData / 0b0100_0000_0000) % 0b0100;
            #region 0000(NOP값에 의해 결정)
            if (0b0000 == byWord) {
                // Within group 0, bits 9 and 8 choose the instruction. Only MOVW (01) is carried
                // out; the others, including the all-zero word 0x0000, only write a trace line.
                uint byWordSub2 = (_uiData / 0b1_0000_0000) % 0b0100;
                if (0b0000 == byWordSub2) {
                    System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](000):");
                } else if (0b0001 == byWordSub2) { // MOVW
                    uint wIndR4, wIndD4;
                    // MOVW's fields count register pairs, so both are doubled: 0x0112 copies R4 to
                    // R2 and R5 to R3.
                    wIndD4 = ((_uiData / 0b0000_0001_0000) % 0b1_0000) * 2;
                    wIndR4 = (_uiData % 0b1_0000) * 2;
                    SetRegValue(wIndD4, GetRegValue(wIndR4));
                    SetRegValue(wIndD4 + 1, GetRegValue(wIndR4 + 1));
                    UseCycle = 1;
                    NowPC += PC_STEP;
                } else if (0b0010 == byWordSub2) {
                    System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](002): muls ");
                } else if (0b0011 == byWordSub2) {
                    System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](003):");
                } else {
                    System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](00)wordSubb:" + byWordSub2.ToString("X"));
                }
            #endregion
            #region 0001 : CPC
            } else if (0b0001 == byWord) {
                // CPC computes Rd - Rr - C for its flags only and stores nothing. The flags are
                // built in a copy of SREG and written back once at the end.
                uint indR5, indD5;
                indR5 = GetRegR2(_uiData);
                indD5 = GetRegD1(_uiData);

                uint resValue = GetRegValue(indD5);
                uint vrgValue = GetRegValue(indR5);
                // uint subtraction wraps below zero, but every flag below reads only bit 3, bit 7
                // or bits 0 to 7, which match the 8-bit result: 0x00 - 0x01 - 1 gives 0xFFFFFFFE,
                // read as 0xFE.
                uint calcValue = resValue - vrgValue - (Convert.ToUInt32(FlagC) * 1);
                byte oRegSREG = Flag;
                bool flagH = false;
                bool flagN = false;
                flagH = ((!GetBitStatus(resValue, 0x03)) & GetBitStatus(vrgValue, 0x03)) |
                        (GetBitStatus(vrgValue, 0x03) &
                         GetBitStatus(calcValue, 0x03)) |
                        (GetBitStatus(calcValue, 0x03) & !GetBitStatus(resValue, 0x03));
                if (flagH)
                    oRegSREG |= (byte)SREG_S.H;
                else
                    oRegSREG &= (byte)SREG_C.H;

                bool flagV = GetBitStatus(resValue, 7) && !GetBitStatus(vrgValue, 7) && !GetBitStatus(calcValue, 7) || !GetBitStatus(resValue, 7) && GetBitStatus(vrgValue, 7) && GetBitStatus(calcValue, 7);
                if (flagV)
                    oRegSREG |= (byte)SREG_S.V;
                else
                    oRegSREG &= (byte)SREG_C.V;

                flagN = GetBitStatus(calcValue, 7);
                if (flagN)
                    oRegSREG |= (byte)SREG_S.N;
                else
                    oRegSREG &= (byte)SREG_C.N;

                bool flagS = flagN ^ flagV;
                if (flagS)
                    oRegSREG |= (byte)SREG_S.S;
                else
                    oRegSREG &= (byte)SREG_C.S;

                // Z can only stay set, never become set: the result must be zero and the previous
                // Z must already be 1. A chain of CP followed by CPC over a multi-byte value
                // therefore reports equal only when every byte matched.
                bool flagZ = !GetBitStatus(calcValue, 7) &
                             !GetBitStatus(calcValue, 6) &
                             !GetBitStatus(calcValue, 5) &
                             !GetBitStatus(calcValue, 4) &
                             !GetBitStatus(calcValue, 3) &
                             !GetBitStatus(calcValue, 2) &
                             !GetBitStatus(calcValue, 1) &
                             !GetBitStatus(calcValue, 0) &
                             FlagZ;
                if (flagZ)
                    oRegSREG |= (byte)SREG_S.Z;
                else
                    oRegSREG &= (byte)SREG_C.Z;

                // Borrow out of bit 7: for 0x10 - 0x20, Rd bit 7 is 0 and result bit 7 is 1, so C
                // becomes 1.
                bool flagC = !GetBitStatus(resValue, 7) & GetBitStatus(vrgValue, 7) |
                             GetBitStatus(vrgValue, 7) &
                             GetBitStatus(calcValue, 7) |
                             GetBitStatus(calcValue, 7) & !GetBitStatus(resValue, 7);
                if (flagC)
                    oRegSREG |= (byte)SREG_S.C;
                else
                    oRegSREG &= (byte)SREG_C.C;

                Flag = oRegSREG;

                UseCycle = 1;
                NowPC += PC_STEP;
            #endregion
            #region 0010 : SBC
            } else if (0b0010 == byWord) {
                // SBC stores Rd - Rr - C and then sets the flags through the properties, so the
                // order matters. C is read in the subtraction before FlagC is reassigned, FlagS
                // reads FlagN and FlagV after they are written, and FlagZ reads the old Z before
                // replacing it.
                uint byteD5, byteR5;
                byteD5 = GetRegD1(_uiData);
                byteR5 = GetRegR2(_uiData);

                uint resValue = GetRegValue(byteD5);
                uint vrgValue = GetRegValue(byteR5);
                uint calcValue = resValue - vrgValue - (Convert.ToUInt32(FlagC) * 1);
                SetRegValue(byteD5, calcValue);
                #region SRG = S,V,N,Z,C
                FlagH = ((!GetBitStatus(resValue, 0x03)) & GetBitStatus(vrgValue,
                                                                                 0x03)) |
                        (GetBitStatus(vrgValue, 0x03) &
                         GetBitStatus(calcValue, 0x03)) |
                        (GetBitStatus(calcValue, 0x03) & !GetBitStatus(resValue, 0x03));
                FlagV = GetBitStatus(resValue, 7) && !GetBitStatus(vrgValue, 7) && !GetBitStatus(calcValue, 7) || !GetBitStatus(resValue, 7) && GetBitStatus(vrgValue, 7) && GetBitStatus(calcValue, 7);
                FlagN = GetBitStatus(calcValue, 7);
                FlagS = FlagN ^ FlagV;
                FlagZ = !GetBitStatus(calcValue, 7) &
                        !GetBitStatus(calcValue, 6) &
                        !GetBitStatus(calcValue, 5) &
                        !GetBitStatus(calcValue, 4) &
                        !GetBitStatus(calcValue, 3) &
                        !GetBitStatus(calcValue, 2) &
                        !GetBitStatus(calcValue, 1) &
                        !GetBitStatus(calcValue, 0) &
                        FlagZ;
                FlagC = !GetBitStatus(resValue, 7) & GetBitStatus(vrgValue, 7) |
                        GetBitStatus(vrgValue, 7) &
                        GetBitStatus(calcValue, 7) |
                        GetBitStatus(calcValue, 7) & !GetBitStatus(resValue, 7);
                #endregion
                UseCycle = 1;
                NowPC += PC_STEP;
            #endregion
            #region 0011 : ADD, LSL
            } else if (0b0011 == byWord) {
                uint byteD5, byteR5;

                byteD5 = GetRegD1(_uiData);
                byteR5 = GetRegR2(_uiData);
                // ADD with the same register twice is LSL: shift left, with bit 7 going to C. For
                // 0x81 the result is 0x02, with C = 1, N = 0 and V = N xor C = 1; H takes bit 3 of
                // the old value, here 0.
                if (byteD5 == byteR5) {
                    uint wTemp = GetRegValue(byteD5);
                    uint wResult = (wTemp << 1) & 0x000000FE;
                    SetRegValue(byteD5, wResult);
                    FlagH = GetBitStatus(wTemp, 0x03);
                    FlagC = GetBitStatus(wTemp, 0x7);
                    FlagN = GetBitStatus(wResult, 0x07);
                    FlagV = FlagN ^ FlagC;
                    FlagS = FlagN ^ FlagV;
                    FlagZ = !GetBitStatus(wResult, 0x07) & !GetBitStatus(wResult, 0x06) & !GetBitStatus(wResult, 0x05) & !GetBitStatus(wResult, 0x04) & !GetBitStatus(wResult, 0x03) & !GetBitStatus(wResult, 0x02) & !GetBitStatus(wResult, 0x01) & !GetBitStatus(wResult, 0x00);
                    UseCycle = 1;
                    NowPC += PC_STEP;
                } else {
                    uint resValue = GetRegValue(byteD5);
                    uint vrgValue = GetRegValue(byteR5);
                    // The sum is kept unmasked, up to 0x1FE; SetRegValue stores its low byte, and
                    // the flags read bits that match it. For 0xF0 + 0x20 = 0x110, the register
                    // stores 0x10, and C is 1 because Rd bit 7 is set while result bit 7 is clear.
                    uint calcValue = resValue + vrgValue;
                    SetRegValue(byteD5, calcValue);
                    FlagH = (GetBitStatus(resValue, 0x03) & GetBitStatus(vrgValue, 0x03)) |
                            (GetBitStatus(vrgValue, 0x03) &
                             !GetBitStatus(calcValue, 0x03)) |
                            (!GetBitStatus(calcValue, 0x03) & GetBitStatus(resValue, 0x03));
                    FlagV = (GetBitStatus(resValue, 0x07) & GetBitStatus(vrgValue, 0x07) & !GetBitStatus(calcValue, 0x07)) |
                            (!GetBitStatus(resValue, 0x07) & !GetBitStatus(vrgValue, 0x07) & GetBitStatus(calcValue, 0x07));
                    FlagN = GetBitStatus(calcValue, 0x07);
                    FlagS = FlagN ^ FlagV;
                    FlagZ = !GetBitStatus(calcValue, 0x07) &
                            !GetBitStatus(calcValue, 0x06) &
                            !GetBitStatus(calcValue, 0x05) &
                            !GetBitStatus(calcValue, 0x04) &
                            !GetBitStatus(calcValue, 0x03) &
                            !GetBitStatus(calcValue, 0x02) &
                            !GetBitStatus(calcValue, 0x01) &
                            !GetBitStatus(calcValue, 0x00);
                    FlagC = (GetBitStatus(resValue, 0x07) & GetBitStatus(vrgValue, 0x07)) |
                            (GetBitStatus(vrgValue, 0x07) & !GetBitStatus(calcValue, 0x07)) |
                            (!GetBitStatus(calcValue, 0x07) & GetBitStatus(resValue, 0x07));
                    UseCycle = 1;
                    NowPC += PC_STEP;
                }
            }
            #endregion
        }
        /// <summary>
        /// 0001 : CPSE, CP, SUB, ADC(ROL)
        /// </summary>
        /// <param name="_uiData">값</param>
        public void ParseNibble1(uint _uiData) {
            // Same bits 11 and 10 split as ParseNibble0, here over 0x1000 to 0x1FFF.
            uint byWord = (_uiData / 0b0100_0000_0000) % 0b0100;
            #region 0000 : CPSE
            if (0b0000 == byWord) {
                uint indD5 = GetRegD1(_uiData);
                uint indR5 = GetRegR2(_uiData);
                uint resValue = GetRegValue(indD5);
                uint vrgValue = GetRegValue(indR5);
                // CPSE skips by advancing two words, which treats the next instruction as one word
                // long; UseCycle is 1 whether or not it skips.
                if (resValue == vrgValue) {
                    UseCycle = 1;
                    NowPC += PC_STEP;
                    NowPC += PC_STEP;
                } else {
                    UseCycle = 1;
                    NowPC += PC_STEP;
                }
            #endregion
            #region 0001 : CP
            } else if (0b0001 == byWord) {
                // CP computes Rd - Rr for the flags only and stores nothing; unlike CPC, its Z
                // depends on this result alone.
                uint indD5 = GetRegD1(_uiData);
                uint indR5 = GetRegR2(_uiData);
                uint resValue = GetRegValue(indD5);
                uint vrgValue = GetRegValue(indR5);
                uint calcValue = resValue - vrgValue;
                bool flagH = (!GetBitStatus(resValue, 3) & GetBitStatus(vrgValue, 3)) |
                             (GetBitStatus(vrgValue, 3) & GetBitStatus(calcValue, 3)) |
                             (GetBitStatus(calcValue, 3) & !GetBitStatus(resValue, 3));
                bool flagV = (GetBitStatus(resValue, 7) & !GetBitStatus(vrgValue, 7) & !GetBitStatus(calcValue, 7)) |
                             (!GetBitStatus(resValue, 7) & GetBitStatus(vrgValue, 7) & GetBitStatus(calcValue, 7));
                bool flagN = GetBitStatus(calcValue, 7);
                bool flagS = flagN ^ flagV;
                bool flagZ = !GetBitStatus(calcValue, 7) &
                             !GetBitStatus(calcValue, 6) &
                             !GetBitStatus(calcValue, 5) &
                             !GetBitStatus(calcValue, 4) &
                             !GetBitStatus(calcValue, 3) &
                             !GetBitStatus(calcValue, 2) &
                             !GetBitStatus(calcValue, 1) &
                             !GetBitStatus(calcValue, 0);
                bool flagC = (!GetBitStatus(resValue, 7) & GetBitStatus(vrgValue, 7)) |
                             (GetBitStatus(vrgValue, 7) & GetBitStatus(calcValue, 7)) |
                             (GetBitStatus(calcValue, 7) & !GetBitStatus(resValue, 7));
                SetFlagHSVNZC(flagH, flagS, flagV, flagN, flagZ, flagC);
                UseCycle = 1;
                NowPC += PC_STEP;
            #endregion
            #region 0010 : SUB
            } else if (0b0010 == byWord) {
                // SUB stores Rd - Rr through SetRegValue's modulo 256 and then sets the flags from
                // the same wrapped value; FlagS must follow FlagN and FlagV.
                uint byteD5 = GetRegD1(_uiData);
                uint byteR5 = GetRegR2(_uiData);
                uint resValue = GetRegValue(byteD5);
                uint vrgValue = GetRegValue(byteR5);
                uint calcValue = resValue - vrgValue;
                SetRegValue(byteD5, calcValue);
                FlagH = (!GetBitStatus(resValue, 0x03) & GetBitStatus(vrgValue, 0x03)) |
                        (GetBitStatus(vrgValue, 0x03) & GetBitStatus(calcValue, 0x03)) |
                        (GetBitStatus(calcValue, 0x03) & !GetBitStatus(resValue, 0x03));
                FlagV = (GetBitStatus(resValue, 7) & !GetBitStatus(vrgValue, 7) & !GetBitStatus(calcValue, 7)) |
                        (!GetBitStatus(resValue, 7) & GetBitStatus(vrgValue, 7) & GetBitStatus(calcValue, 7));
                FlagN = GetBitStatus(calcValue, 7);
                FlagS = FlagN ^ FlagV;
                FlagZ = !GetBitStatus(calcValue, 7) &
                        !GetBitStatus(calcValue, 6) &
                        !GetBitStatus(calcValue, 5) &
                        !GetBitStatus(calcValue, 4) &
                        !GetBitStatus(calcValue, 3) &
                        !GetBitStatus(calcValue, 2) &
                        !GetBitStatus(calcValue, 1) &
                        !GetBitStatus(calcValue, 0);
                FlagC = (!GetBitStatus(resValue, 7) & GetBitStatus(vrgValue, 7)) |
                        (GetBitStatus(vrgValue, 7) & GetBitStatus(calcValue, 7)) |
                        (GetBitStatus(calcValue, 7) & !GetBitStatus(resValue, 7));
                UseCycle = 1;
                NowPC += PC_STEP;
            #endregion
            #region 0011 : ADC, ROL
            } else if (0b0011 == byWord) {
                uint byteR5 = GetRegR2(_uiData);
                uint byteD5 = GetRegD1(_uiData);
                // ADC with the same register twice is ROL: the old C enters bit 0, and the old bit
                // 7 becomes the new C. FlagC is read in the shift before it is reassigned, so 0x80
                // with C = 1 gives 0x01 and C = 1.
                if (byteR5 == byteD5) {
                    uint wTemp = GetRegValue(byteD5);
                    uint wResult = ((wTemp << 1) & 0x000000FE) | Convert.ToUInt32(FlagC);
                    SetRegValue(byteR5, wResult);
                    FlagH = GetBitStatus(wTemp, 0x03);
                    FlagC = GetBitStatus(wTemp, 0x07);
                    FlagN = GetBitStatus(wResult, 0x07);
                    FlagV = FlagN ^ FlagC;
                    FlagS = FlagN ^ FlagV;
                    FlagZ = !GetBitStatus(wResult, 0x07) & !GetBitStatus(wResult, 0x06) & !GetBitStatus(wResult, 0x05) & !GetBitStatus(wResult, 0x04) & !GetBitStatus(wResult, 0x03) & !GetBitStatus(wResult, 0x02) & !GetBitStatus(wResult, 0x01) & !GetBitStatus(wResult, 0x00);
                    UseCycle = 1;
                    NowPC += PC_STEP;
                } else {
                    uint resValue = GetRegValue(byteD5);
                    uint vrgValue = GetRegValue(byteR5);
                    // ADC adds the carry as 0 or 1: 0xFF + 0x00 + 1 gives 0x100, which is stored
                    // as 0x00 with both Z and C set.
                    uint calcValue = resValue + vrgValue + Convert.ToUInt32(FlagC);
                    SetRegValue(byteD5, calcValue);
                    FlagH = (GetBitStatus(resValue, 0x03) & GetBitStatus(vrgValue, 0x03)) |
                            (GetBitStatus(vrgValue, 0x03) & !GetBitStatus(calcValue, 0x03)) |
                            (!GetBitStatus(calcValue, 0x03) & GetBitStatus(resValue, 0x03));
                    FlagV = (GetBitStatus(resValue, 0x07) & GetBitStatus(vrgValue, 0x07) & !GetBitStatus(calcValue, 0x07)) |
                            (!GetBitStatus(resValue, 0x07) & !GetBitStatus(vrgValue, 0x07) & GetBitStatus(calcValue, 0x07));
                    FlagN = GetBitStatus(calcValue, 0x07);
                    FlagS = FlagN ^ FlagV;
                    FlagZ = !GetBitStatus(calcValue, 0x07) &
                            !GetBitStatus(calcValue, 0x06) &
                            !GetBitStatus(calcValue, 0x05) &
                            !GetBitStatus(calcValue, 0x04) &
                            !GetBitStatus(calcValue, 0x03) &
                            !GetBitStatus(calcValue, 0x02) &
                            !GetBitStatus(calcValue, 0x01) &
                            !GetBitStatus(calcValue, 0x00);
                    FlagC = (GetBitStatus(resValue, 0x07) & GetBitStatus(vrgValue, 0x07)) |
                            (GetBitStatus(vrgValue, 0x07) & !GetBitStatus(calcValue, 0x07)) |
                            (!GetBitStatus(calcValue, 0x07) & GetBitStatus(resValue, 0x07));
                    UseCycle = 1;
                    NowPC += PC_STEP;
                }
            #endregion
            } else
                System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](1 wordSub:" + byWord);
        }
        /// <summary>
        /// 0010 : AND(TST), EOR(CLR), OR, MOV
        /// </summary>
        /// <param name="_uiData">값</param>
        public void ParseNibble2(uint _uiData) {
            #region 0010: 논리적 AND와 OR  : TST, CLR, AND, OR, EOR
            uint byte2Indexer;
            // Bits 11 and 10 choose AND, EOR, OR or MOV within the range 0x2000 to 0x2FFF.
            byte2Indexer = (_uiData / 0b0100_0000_0000) % 0b0100;
            // [AND, TST]
            if (0b00 == byte2Indexer) {
                uint indR5, indD5;
                indR5 = GetRegR2(_uiData);
                indD5 = GetRegD1(_uiData);
                // With the same register twice this is TST: the value is unchanged, so only V, N,
                // S and Z are set, and H and C keep their values.
                if (indD5 == indR5) {
                    uint wTemp = GetRegValue(indD5);
                    uint wAnd = wTemp & wTemp;
                    wAnd &= 0xFF;
                    FlagV = false;
                    FlagN = GetBitStatus(wAnd, 0x07);
                    FlagS = FlagN ^ FlagV;
                    FlagZ = !GetBitStatus(wAnd, 0x07) &
                            !GetBitStatus(wAnd, 0x06) &
                            !GetBitStatus(wAnd, 0x05) &
                            !GetBitStatus(wAnd, 0x04) &
                            !GetBitStatus(wAnd, 0x03) &
                            !GetBitStatus(wAnd, 0x02) &
                            !GetBitStatus(wAnd, 0x01) &
                            !GetBitStatus(wAnd, 0x00);
                    UseCycle = 1;
                    NowPC += PC_STEP;
                } else {
                    uint wAnd = Convert.ToUInt32(GetRegValue(indD5) & GetRegValue(indR5));
                    wAnd &= 0xFF;
                    SetRegValue(indD5, wAnd);
                    FlagV = false;
                    FlagN = GetBitStatus(wAnd, 0x07);
                    FlagS = FlagN ^ FlagV;
                    FlagZ = !GetBitStatus(wAnd, 0x07) &
                            !GetBitStatus(wAnd, 0x06) &
                            !GetBitStatus(wAnd, 0x05) &
                            !GetBitStatus(wAnd, 0x04) &
                            !GetBitStatus(wAnd, 0x03) &
                            !GetBitStatus(wAnd, 0x02) &
                            !GetBitStatus(wAnd, 0x01) &
                            !GetBitStatus(wAnd, 0x00);
                    UseCycle = 1;
                    NowPC += PC_STEP;
                }
                // [EOR]
            } else if (0b01 == byte2Indexer) {
                uint indR5, indD5;
                indR5 = GetRegR2(_uiData);
                indD5 = GetRegD1(_uiData);
                if (indD5 == indR5) {
                    // EOR of a register with itself is CLR: the result is always 0, so the flags
                    // are set directly without computing it.
                    SetRegValue(indR5, (byte)0x00);
                    FlagS = false;
                    FlagV = false;
                    FlagN = false;
                    FlagZ = true;
                    UseCycle = 1;
                    NowPC += PC_STEP;
                } else {
                    uint wAnd = Convert.ToUInt32(GetRegValue(indD5) ^ GetRegValue(indR5));
                    wAnd &= 0xFF;
                    SetRegValue(indD5, wAnd);
                    FlagV = false;
                    FlagN = GetBitStatus(wAnd, 0x07);
                    FlagS = FlagN ^ FlagV;
                    FlagZ = !GetBitStatus(wAnd, 0x07) &
                            !GetBitStatus(wAnd, 0x06) &
                            !GetBitStatus(wAnd, 0x05) &
                            !GetBitStatus(wAnd, 0x04) &
                            !GetBitStatus(wAnd, 0x03) &
                            !GetBitStatus(wAnd, 0x02) &
                            !GetBitStatus(wAnd, 0x01) &
                            !GetBitStatus(wAnd, 0x00);
                    UseCycle = 1;
                    NowPC += PC_STEP;
                }
                // [OR, MOV]
            } else if (0b10 == byte2Indexer) {
                // OR and MOV take their fields by shifting rather than through GetRegD1 and
                // GetRegR2, with the same layout: (word >> 5) & 0x10 moves bit 9 to bit 4 of r.
                // For OR R16, R17, encoded as 0x2B01, this gives d = 16 and r = 17.
                uint byteD5 = (_uiData >> 0x04) & 0b1_1111;
                uint byteR5 = ((_uiData >> 0x05) & 0b1_0000) + (_uiData & 0b1111);

                uint resValue = GetRegValue(byteD5);
                uint vrgValue = GetRegValue(byteR5);
                uint calcValue = resValue | vrgValue;

                SetRegValue(byteD5, calcValue);

                FlagV = false;
                FlagN = GetBitStatus(calcValue, 0x07);
                FlagS = FlagN ^ FlagV;
                FlagZ = !GetBitStatus(calcValue, 0x07) &
                        !GetBitStatus(calcValue, 0x06) &
                        !GetBitStatus(calcValue, 0x05) &
                        !GetBitStatus(calcValue, 0x04) &
                        !GetBitStatus(calcValue, 0x03) &
                        !GetBitStatus(calcValue, 0x02) &
                        !GetBitStatus(calcValue, 0x01) &
                        !GetBitStatus(calcValue, 0x00);
                UseCycle = 1;
                NowPC += PC_STEP;
            } else if (0b11 == byte2Indexer) {
                uint byteD5 = (_uiData >> 0x04) & 0b1_1111;
                uint byteR5 = ((_uiData >> 0x05) & 0b1_0000) + (_uiData & 0b1111);

                // MOV copies the byte and changes no flags.
                SetRegValue(byteD5, GetRegValue(byteR5));

                UseCycle = 1;
                NowPC += PC_STEP;
            } else
                System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](2) wordSub:" + byte2Indexer);
            #endregion
        }
        /// <summary>
        /// CPI : 0011 KKKK dddd KKKK
        /// R = Rd - K
        /// </summary>
        /// <param name="_uiData">들어온 값</param>
        public void ParseNibble3(uint _uiData) {
            // CPI's d field has four bits and names R16 to R31 by adding 16. K joins bits 11 to 8,
            // as the high nibble, with bits 3 to 0: CPI R16, 0xFF is 0x3F0F, giving d = 16 and K =
            // 255. The register is only compared, never written.
            uint byteD4 = ((_uiData / 0b1_0000) % 0b1_0000) + 16;
            uint byteK8 = 16 * ((_uiData / 0b1_0000_0000) % 16) + (_uiData % 16);
            uint wbyteTemp = GetRegValue(byteD4);
            uint wbyteResult = wbyteTemp - byteK8;
            #region S, V, N, Z, C 레지스터 설정
            bool flagH = (!GetBitStatus(wbyteTemp, 3) && GetBitStatus(byteK8, 3) || GetBitStatus(byteK8, 3) && GetBitStatus(wbyteResult, 3) || GetBitStatus(wbyteResult, 3) && !GetBitStatus(wbyteTemp, 3));
            bool flagV = (GetBitStatus(wbyteTemp, 7) && !GetBitStatus(byteK8, 7) && !GetBitStatus(wbyteResult, 7) || !GetBitStatus(wbyteTemp, 7) && GetBitStatus(byteK8, 7) && GetBitStatus(wbyteResult, 7));
            bool flagN = GetBitStatus(wbyteResult, 7);
            bool flagS = (flagN ^ flagV);
            bool flagZ = (!GetBitStatus(wbyteResult, 7) & !GetBitStatus(wbyteResult, 6) & !GetBitStatus(wbyteResult, 5) & !GetBitStatus(wbyteResult, 4) & !GetBitStatus(wbyteResult, 3) & !GetBitStatus(wbyteResult, 2) & !GetBitStatus(wbyteResult, 1) & !GetBitStatus(wbyteResult, 0));
            bool flagC = (!GetBitStatus(wbyteTemp, 7) & GetBitStatus(byteK8, 7) || GetBitStatus(byteK8, 7) & GetBitStatus(wbyteResult, 7) || GetBitStatus(wbyteResult, 7) & !GetBitStatus(wbyteTemp, 7));
            SetFlagHSVNZC(flagH, flagS, flagV, flagN, flagZ, flagC);
            #endregion
            UseCycle = 1;
            NowPC += PC_STEP;
        }
        /// <summary>
        /// SBCI : 0100 KKKK dddd KKKK 
        /// (-_)Rd-K
        /// C:C/Z:Z/N:R7/V:Rd7*K7*R'7+Rd'7*K'7*R7/S:V^N/H:Rd3*K3+K3*R'3+R'3*Rd3 
        /// </summary>
        /// <param name="_uiData">값</param>
        public void ParseNibble4(uint _uiData) {
            // SBCI uses the same R16 to R31 and K fields as CPI, also subtracts C, and stores the
            // result.
            uint wdIndD4 = ((_uiData / 0b1_0000) % 0b1_0000) + 16; //결과 저장되는대
            uint wdValK8 = 16 * ((_uiData / 0b1_0000_0000) % 16) + (_uiData % 16);
            uint wdRegTemp = GetRegValue(wdIndD4);
            uint wdCalcRegT = wdRegTemp - wdValK8 - Convert.ToUInt32(FlagC); //결과 연산값은 이것
            SetRegValue(wdIndD4, wdCalcRegT);
            #region S, V, N, Z, C 레지스터 설정
            bool flagH = ((!GetBitStatus(wdRegTemp, 3)) & GetBitStatus(wdValK8, 3) |
                          GetBitStatus(wdValK8, 3) & GetBitStatus(wdCalcRegT, 3) |
                          GetBitStatus(wdCalcRegT, 3) & !GetBitStatus(wdRegTemp, 3));
            bool flagV = (GetBitStatus(wdRegTemp, 7) & !GetBitStatus(wdValK8, 7) &
                          !GetBitStatus(wdCalcRegT, 7) |
                          !GetBitStatus(wdRegTemp, 7) & GetBitStatus(wdValK8, 7) &
                          GetBitStatus(wdCalcRegT, 7));
            bool flagN = GetBitStatus(wdCalcRegT, 7);
            bool flagS = flagN ^ flagV;
            // As in CPC, Z can only be kept, not set anew, so a multi-byte SUBI then SBCI chain
            // ends with Z set only when every byte of the result is zero.
            bool flagZ = ((!GetBitStatus(wdCalcRegT, 7)) & (!GetBitStatus(wdCalcRegT, 6)) &
                    (!GetBitStatus(wdCalcRegT, 5)) & (!GetBitStatus(wdCalcRegT, 4)) &
                    (!GetBitStatus(wdCalcRegT, 3)) & (!GetBitStatus(wdCalcRegT, 2)) &
                    (!GetBitStatus(wdCalcRegT, 1)) & (!GetBitStatus(wdCalcRegT, 0)) &
                    FlagZ);
            bool flagC = (!GetBitStatus(wdRegTemp, 7) & GetBitStatus(wdValK8, 7) |
                          GetBitStatus(wdValK8, 7) & GetBitStatus(wdCalcRegT, 7) |
                          GetBitStatus(wdCalcRegT, 7) & !GetBitStatus(wdRegTemp, 7));
            SetFlagHSVNZC(flagH, flagS, flagV, flagN, flagZ, flagC);
            #endregion
            UseCycle = 1;
            NowPC += PC_STEP;
        }
        /// <summary>
        /// 5 : 0101 KKKK dddd KKKK
        ///  SUBI : Rd - K
        /// </summary>
        /// <param name="_uiData">값</param>
        public void ParseNibble5(uint _uiData) {
            // SUBI reduces the difference modulo 256 before any flag is read. R16 = 0x05 minus K =
            // 0x10 stores 0xF5, with N = 1, and C = 1 because result bit 7 is set while Rd bit 7
            // is clear.
            uint wdIndD4 = ((_uiData / 0b1_0000) % 0b1_0000) + 16; //결과 저장되는대
            uint wdValK8 = 16 * ((_uiData / 0b1_0000_0000) % 16) + (_uiData % 16);
            uint wdRegTemp = GetRegValue(wdIndD4);
            uint wresult = (wdRegTemp - wdValK8) % 256; //결과 연산값은 이것
            SetRegValue(wdIndD4, wresult);
            #region S, V, N, Z, C 레지스터 설정
            FlagH = ((!Convert.ToBoolean((wdRegTemp) & (0b0000_1000))) &
                (Convert.ToBoolean((wdValK8) & (0b0000_1000))) |
                (Convert.ToBoolean((wdValK8) & (0b0000_1000))) &
                (Convert.ToBoolean((wresult) & (0b0000_1000))) |
                (Convert.ToBoolean((wresult) & (0b0000_1000))) &
                (!Convert.ToBoolean((wdRegTemp) & (0b0000_1000))));
            FlagV = ((Convert.ToBoolean((wdRegTemp) & (0b1000_0000))) &
                (!Convert.ToBoolean((wdValK8) & (0b1000_0000))) &
                (!Convert.ToBoolean((wresult) & (0b1000_0000))) |
                (!Convert.ToBoolean((wdRegTemp) & (0b1000_0000))) &
                (Convert.ToBoolean((wdValK8) & (0b1000_0000))) &
                (Convert.ToBoolean((wresult) & (0b1000_0000))));
            FlagN = (Convert.ToBoolean((wresult) & (0b1000_0000)));
            FlagS = FlagN ^ FlagV;
            FlagZ = ((!Convert.ToBoolean((wresult) & (0b1000_0000))) &
                (!Convert.ToBoolean((wresult) & (0b0100_0000))) &
                (!Convert.ToBoolean((wresult) & (0b0010_0000))) &
                (!Convert.ToBoolean((wresult) & (0b0001_0000))) &
                (!Convert.ToBoolean((wresult) & (0b0000_1000))) &
                (!Convert.ToBoolean((wresult) & (0b0000_0100))) &
                (!Convert.ToBoolean((wresult) & (0b0000_0010))) &
                (!Convert.ToBoolean((wresult) & (0b0000_0001))));
            FlagC = ((!Convert.ToBoolean((wdRegTemp) & (0b1000_0000))) &
                (Convert.ToBoolean((wdValK8) & (0b1000_0000))) |
                (Convert.ToBoolean((wdValK8) & (0b1000_0000))) &
                (Convert.ToBoolean((wresult) & (0b1000_0000))) |
                (Convert.ToBoolean((wresult) & (0b1000_0000))) &
                (!Convert.ToBoolean((wdRegTemp) & (0b1000_0000))));
            #endregion
            UseCycle = 1;
            NowPC += PC_STEP;
        }
        /// <summary>
        /// 0110 KKKK dddd KKKK
        /// ORI Rd,K
        /// </summary>
        /// <param name="_uiData">값</param>
        public void ParseNibble6(uint _uiData) {
            // ORI and ANDI decode d and K as CPI does; V is cleared, N, S and Z follow the result,
            // and H and C keep their values.
            uint byteD4 = ((_uiData / 0b1_0000) % 0b1_0000) + 16;
            uint byteK8 = 16 * ((_uiData / 0b1_0000_0000) % 16) + (_uiData % 16);
            uint wTemp = GetRegValue(byteD4) | byteK8;
            SetRegValue(byteD4, wTemp);
            FlagV = false;
            FlagN = GetBitStatus(wTemp, 0x07);
            FlagS = FlagN ^ FlagV;
            FlagZ = !GetBitStatus(wTemp, 0x07) &
                    !GetBitStatus(wTemp, 0x06) &
                    !GetBitStatus(wTemp, 0x05) &
                    !GetBitStatus(wTemp, 0x04) &
                    !GetBitStatus(wTemp, 0x03) &
                    !GetBitStatus(wTemp, 0x02) &
                    !GetBitStatus(wTemp, 0x01) &
                    !GetBitStatus(wTemp, 0x00);
            UseCycle = 1;
            NowPC += PC_STEP;
        }
        /// <summary>
        /// 0111 KKKK dddd KKKK
        /// ANDI Rd K
        /// </summary>
        /// <param name="_uiData">값</param>
        public void ParseNibble7(uint _uiData) {
            uint byteD4 = ((_uiData / 0b1_0000) % 0b1_0000) + 16;
            uint byteK8 = 16 * ((_uiData / 0b1_0000_0000) % 16) + (_uiData % 16);
            // For example, ANDI with K = 0x0F on a register holding 0xA5 stores 0x05 and clears Z.
            uint wTemp = GetRegValue(byteD4) & byteK8;
            SetRegValue(byteD4, wTemp);
            FlagV = false;
            FlagN = GetBitStatus(wTemp, 0x07);
            FlagS = FlagN ^ FlagV;
            FlagZ = !GetBitStatus(wTemp, 0x07) &
                    !GetBitStatus(wTemp, 0x06) &
                    !GetBitStatus(wTemp, 0x05) &
                    !GetBitStatus(wTemp, 0x04) &
                    !GetBitStatus(wTemp, 0x03) &
                    !GetBitStatus(wTemp, 0x02) &
                    !GetBitStatus(wTemp, 0x01) &
                    !GetBitStatus(wTemp, 0x00);
            UseCycle = 1;
            NowPC += PC_STEP;
        }
        /// <summary>
        /// LD(D) : 10q0 qq0d dddd yqqq : Rd,  Y/Z+q
        /// ST(D) : 10q0 qq1r rrrr yqqq : Y/Z+q, Rr
        /// </summary>
        /// <param name="_uiData">값</param>
        public void ParseNibble8(uint _uiData) {
            // The mode joins bit 9 (1 for store) with bit 3 (1 for Y, 0 for Z): 0 loads via Z, 1
            // loads via Y, 2 stores via Z and 3 stores via Y.
            uint wordMode = 2 * ((_uiData / 0b10_0000_0000) % 2) + (_uiData / 8) % 2;
            // The six-bit displacement q is spread over bits 2 to 0, bits 11 to 10 and bit 13. LDD
            // R24, Y+5, encoded as 0x818D, gives mode 1, q = 5 and d = 24. ParseNibbleA passes its
            // words from 0xA000 to 0xAFFF here as well; for those, bit 13 adds 32 to q.
            uint wordQ = ((_uiData) % 8) + 8 * ((_uiData / 0b100_0000_0000) % 4) + 32 * ((_uiData / 0b10_0000_0000_0000) % 2);
            uint wordD = (_uiData / 16) % 32;
            // q = 0 covers the plain LD and ST forms through Z or Y. Loads take one cycle here and
            // two with a displacement; stores take two in both cases.
            if (wordQ == 0) {
                if (0 == wordMode) {
                    uint wordAddr = RegisterZ;
                    SetRegValue(wordD, GetDataSpace(wordAddr));

                    UseCycle = 1;
                    NowPC += PC_STEP;
                } else if (1 == wordMode) {
                    uint wordAddr = RegisterY;
                    SetRegValue(wordD, GetDataSpace(wordAddr));
                    UseCycle = 1;
                    NowPC += PC_STEP;
                } else if (2 == wordMode) {
                    SetDataSpace(RegisterZ, GetRegValue(wordD));
                    UseCycle = 2;
                    NowPC += PC_STEP;
                    // The trace runs after NowPC has advanced, so it reports the following
                    // address.
                    System.Diagnostics.Trace.Write(NowPC.ToString("X") + "st\tZ, r1 RegisterZ:" + RegisterZ.ToString("X"));
                } else if (3 == wordMode) {
                    SetDataSpace(RegisterY, GetRegValue(wordD));
                    UseCycle = 2;
                    NowPC += PC_STEP;
                }
            } else {
                if (0 == wordMode) {
                    uint wordAddr = RegisterZ + wordQ;
                    SetRegValue(wordD, GetDataSpace(wordAddr));
                    UseCycle = 2;
                    NowPC += PC_STEP;
                } else if (1 == wordMode) {
                    uint wordAddr = RegisterY + wordQ;
                    SetRegValue(wordD, GetDataSpace(wordAddr));
                    UseCycle = 2;
                    NowPC += PC_STEP;
                } else if (2 == wordMode) {
                    uint wordAddr = RegisterZ + wordQ;
                    SetDataSpace(wordAddr, GetRegValue(wordD));
                    UseCycle = 2;
                    NowPC += PC_STEP;
                } else if (3 == wordMode) {
                    uint wordAddr = RegisterY + wordQ;
                    SetDataSpace(wordAddr, GetRegValue(wordD));
                    UseCycle = 2;
                    NowPC += PC_STEP;
                } else {
                    System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](80) (A0) wordSub:" + wordMode);
                }
            }
        }
        /// <summary>
        /// 9 : 1001 XXX- : 범위
        /// </summary>
        /// <param name="_uiData"></param>
        public void ParseNibble9(uint _uiData) {
            // Bits 11 to 9 pick one of eight sub-decoders; JMP, encoded as 0x940C, gives 2 and
            // goes to ParseNibble92.
            uint wordSub = (_uiData / 0b10_0000_0000) % 8;
            switch (wordSub) {
            case 0x00:
            ParseNibble90(_uiData); break;
            case 0x01:
            ParseNibble91(_uiData); break;
            case 0x02:
            ParseNibble92(_uiData); break;
            case 0x03:
            ParseNibble93(_uiData); break;
            case 0x04:
            ParseNibble94(_uiData); break;
            case 0x05:
            ParseNibble95(_uiData); break;
            case 0x06:
            ParseNibble96(_uiData); break;
            case 0x07:
            ParseNibble97(_uiData); break;
            default:
            System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](9) wordSub:" + wordSub); break;
            }

            return;
        }
        public void ParseNibble90(uint _uiData) {
            // The low nibble picks the addressing form. byteREG3 and wordConst both hold the
            // register from bits 8 to 4; POP uses the first and the loads use the second.
            uint wordSubb = _uiData % 0x10;
            uint byteREG3 = (_uiData / 0b1_0000) % 32;
            uint wordConst = (_uiData / 0b1_0000) % 32;

            switch (wordSubb) {
            case 0x00:
            #region LDS
            uint wordAddr;
            // LDS reads its data address from the next program word and steps over it, so NowPC
            // moves two words.
            wordAddr = oMicom.ProgramMemory[NowPC + PC_STEP];
            SetRegValue(wordConst, GetDataSpace(wordAddr));
            UseCycle = 2;
            NowPC += PC_STEP;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x01:
            #region LD Z+
            // The load happens before Z is incremented, which gives post-increment behaviour.
            SetRegValue(wordConst, GetDataSpace(RegisterZ));
            RegisterZ += 0x01;
            UseCycle = 2;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x02:
            System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](902) LD Rd, -Z");
            break;
            case 0x04:
            #region LPM Rd, Z
            // Z is a byte address into word-organized program memory: Z >> 1 selects the word, and
            // bit 0 of Z selects the byte, low for even and high for odd. Z = 0x0101 reads the
            // high byte of word 0x80.
            uint wLPMZ1 = RegisterZ >> 1;
            byte Z1LSBs = 0;
            // 프로그램 워드(16비트) 특정 번지에 대한 8비트씩 사용법
            if ((RegisterZ % 2) == 0) {
                Z1LSBs = Convert.ToByte(oMicom.ProgramMemory[(int)wLPMZ1] & 0x00FF);
            } else {
                Z1LSBs = Convert.ToByte((oMicom.ProgramMemory[(int)wLPMZ1] >> 8) & 0x00FF);
            }
            SetRegValue(wordConst, Z1LSBs);
            UseCycle = 1;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x05:
            #region LPM 0101
            // The post-increment form reads the same byte as plain LPM and then moves Z to the
            // next byte, so successive executions walk a table as low byte, high byte, then the
            // next word.
            uint ProgramWord = oMicom.ProgramMemory[(int)RegisterZ / 2];
            if ((RegisterZ % 2) == 0)
                SetRegValue(wordConst, ProgramWord % 256);
            else
                SetRegValue(wordConst, (ProgramWord >> 8) % 256);
            RegisterZ += 0x01;
            UseCycle = 3;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x06:
            System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](906) ELPM Rd, Z ");
            break;
            case 0x07:
            #region LPM
            // Case 7 repeats case 5 with the ProgramWord variable declared there and differs only
            // in UseCycle.
            ProgramWord = oMicom.ProgramMemory[(int)RegisterZ / 2];
            if ((RegisterZ % 2) == 0)
                SetRegValue(wordConst, ProgramWord % 256);
            else
                SetRegValue(wordConst, (ProgramWord >> 8) % 256);
            RegisterZ += 0x01;
            UseCycle = 1;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x9:
            #region LD(D),9009
            // LD Y+ reads at Y and then increments Y.
            uint wIndY = RegisterY;
            SetRegValue(wordConst, GetDataSpace(wIndY));
            RegisterY += 0x01;
            UseCycle = 2;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x0A:
            System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](90A) LD Rd, -Y ");
            break;
            case 0x0C:
            #region LD(D)_900C
            // LD X reads at X without changing it; the 0x0D form below also increments X.
            SetRegValue(wordConst, GetDataSpace(RegisterX));
            UseCycle = 1;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x0D:
            #region LD(D)_900D
            SetRegValue(wordConst, GetDataSpace(RegisterX));
            RegisterX += 0x01;
            UseCycle = 2;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x0E:
            System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](90E) LD Rd, -X ");
            break;
            case 0x0F:
            #region POP
            // POP reads the byte just above the stack pointer and moves the pointer up; see
            // StackPop.
            SetRegValue(byteREG3, StackPop());
            UseCycle = 2;
            NowPC += PC_STEP;
            #endregion
            break;
            default:
            System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](90) wordSubb:" + wordSubb); break;
            }
            return;
        }
        public void ParseNibble91(uint _uiData) {
            // The store forms mirror ParseNibble90's loads. Low nibbles with no case, such as 0x2,
            // leave NowPC and UseCycle untouched.
            uint wordSubb = _uiData % 0x10;
            uint byteREG3 = (_uiData / 0b1_0000) % 32;
            switch (wordSubb) {
            case 0x00:
            #region STS
            // STS takes its target address from the following program word and skips over it.
            uint wordAddr = oMicom.ProgramMemory[NowPC + PC_STEP];
            SetDataSpace(wordAddr, GetRegValue(byteREG3));
            UseCycle = 2;
            NowPC += PC_STEP;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x01:
            #region ST Z+
            SetDataSpace(RegisterZ, GetRegValue(byteREG3));
            RegisterZ += 0x01;
            // Both debug outputs run on every ST Z+ and report Z after the increment.
            SELRALINUtils.Debug("RegisterZ:" + RegisterZ.ToString("X") + ", sp:" + StackPointer.ToString("X"));
            System.Diagnostics.Trace.Write("RegisterZ:" + RegisterZ.ToString("X") + ", sp:" + StackPointer.ToString("X"));
            UseCycle = 2;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x09:
            System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](9,1,9) byteREG1:" + byteREG3); break;
            case 0x0A:
            #region ST(D)_910A
            // ST -Y decrements Y before the store; the -X form below does the same with X.
            RegisterY -= 1;
            SetDataSpace(RegisterY, GetRegValue(byteREG3));
            UseCycle = 2;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x0C:
            #region ST(D)_910C
            SetDataSpace(RegisterX, GetRegValue(byteREG3));
            UseCycle = 1;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x0D:
            #region ST(D)_910D
            SetDataSpace(RegisterX, GetRegValue(byteREG3));
            RegisterX += 0x01;
            UseCycle = 1;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x0E:
            #region ST(D)_910E
            RegisterX -= 1;
            SetDataSpace(RegisterX, GetRegValue(byteREG3));
            UseCycle = 2;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x0F:
            #region PUSH
            // PUSH writes at the stack pointer and then moves it down.
            StackPush(GetRegValue(byteREG3));
            UseCycle = 2;
            NowPC += PC_STEP;
            #endregion
            break;
            }
        }
        public void ParseNibble92(uint _uiData) {
            uint wordSubb = _uiData % 0x10;
            // Register from bits 8 to 4; the low nibble selects the single-operand instruction.
            byte byteREG3 = Convert.ToByte((_uiData / 0b1_0000) % 32);
            switch (wordSubb) {
            case 0x00:
            #region COM
            uint byteTmp = GetRegValue(byteREG3);
            // 0xFF minus a byte equals its bitwise complement, so 0x5A gives 0xA5. COM always sets
            // C.
            uint byteTem1 = 0xFF - byteTmp;
            SetRegValue(byteREG3, byteTem1);
            FlagV = false;
            FlagN = GetBitStatus(byteTem1, 0x07);
            FlagS = FlagN ^ FlagV;
            FlagZ = !GetBitStatus(byteTem1, 0x07) &
                    !GetBitStatus(byteTem1, 0x06) &
                    !GetBitStatus(byteTem1, 0x05) &
                    !GetBitStatus(byteTem1, 0x04) &
                    !GetBitStatus(byteTem1, 0x03) &
                    !GetBitStatus(byteTem1, 0x02) &
                    !GetBitStatus(byteTem1, 0x01) &
                    !GetBitStatus(byteTem1, 0x00);
            FlagC = true;
            UseCycle = 1;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x01:
            #region NEG
            uint wordTemp = GetRegValue(byteREG3);
            // Two's complement of the byte: 0x01 gives 0xFF, 0x80 stays 0x80, and 0x00 gives
            // 0x100, masked to 0x00. V is set only for a result of 0x80, and C for any nonzero
            // result.
            uint wordResult = 0x100 - wordTemp;
            wordResult &= 0xFF;
            SetRegValue(byteREG3, wordResult);
            FlagH = GetBitStatus(wordResult, 0x03) |
                    GetBitStatus(wordTemp, 0x03);
            FlagN = GetBitStatus(wordResult, 0x07);
            FlagV = GetBitStatus(wordResult, 0x07) &
                    !GetBitStatus(wordResult, 0x06) &
                    !GetBitStatus(wordResult, 0x05) &
                    !GetBitStatus(wordResult, 0x04) &
                    !GetBitStatus(wordResult, 0x03) &
                    !GetBitStatus(wordResult, 0x02) &
                    !GetBitStatus(wordResult, 0x01) &
                    !GetBitStatus(wordResult, 0x00);
            FlagS = FlagN ^ FlagV;
            FlagZ = !GetBitStatus(wordResult, 0x07) &
                    !GetBitStatus(wordResult, 0x06) &
                    !GetBitStatus(wordResult, 0x05) &
                    !GetBitStatus(wordResult, 0x04) &
                    !GetBitStatus(wordResult, 0x03) &
                    !GetBitStatus(wordResult, 0x02) &
                    !GetBitStatus(wordResult, 0x01) &
                    !GetBitStatus(wordResult, 0x00);
            FlagC = (GetBitStatus(wordResult, 0x07) |
                     GetBitStatus(wordResult, 0x06) |
                     GetBitStatus(wordResult, 0x05) |
                     GetBitStatus(wordResult, 0x04) |
                     GetBitStatus(wordResult, 0x03) |
                     GetBitStatus(wordResult, 0x02) |
                     GetBitStatus(wordResult, 0x01) |
                     GetBitStatus(wordResult, 0x00));
            UseCycle = 1;
            NowPC += PC_STEP;
            // Every NEG also writes a trace line, after NowPC has moved.
            System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](921): byteTemp:" + wordTemp.ToString("X")); break;
            #endregion
            case 0x02:
            #region SWAP
            byte byteTemp = GetRegValue(byteREG3);
            // Swaps the two nibbles, so 0xA5 becomes 0x5A. No flags change.
            byte byteResult = Convert.ToByte(((byteTemp >> 0x04) | ((byteTemp & 0b1111) << 0x04)));
            SetRegValue(byteREG3, byteResult);
            UseCycle = 1;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x03:
            #region INC
            uint wRegTmp = GetRegValue(byteREG3);
            // INC leaves C alone. 0xFF + 1 is 0x100, which is stored as 0x00, and Z is read from
            // bits 0 to 7, so it becomes 1. V is set only when the result is 0x80, that is, after
            // 0x7F.
            uint wValDec = wRegTmp + 0x01;
            SetRegValue(byteREG3, wValDec);
            FlagV = (GetBitStatus(wValDec, 0x07) &
                          !GetBitStatus(wValDec, 0x06) &
                          !GetBitStatus(wValDec, 0x05) &
                          !GetBitStatus(wValDec, 0x04) &
                          !GetBitStatus(wValDec, 0x03) &
                          !GetBitStatus(wValDec, 0x02) &
                          !GetBitStatus(wValDec, 0x01) &
                          !GetBitStatus(wValDec, 0x00));
            FlagN = GetBitStatus(wValDec, 0x07);
            FlagS = FlagN ^ FlagV;
            FlagZ = !GetBitStatus(wValDec, 0x07) &
                    !GetBitStatus(wValDec, 0x06) &
                    !GetBitStatus(wValDec, 0x05) &
                    !GetBitStatus(wValDec, 0x04) &
                    !GetBitStatus(wValDec, 0x03) &
                    !GetBitStatus(wValDec, 0x02) &
                    !GetBitStatus(wValDec, 0x01) &
                    !GetBitStatus(wValDec, 0x00);
            UseCycle = 1;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x06:
            #region LSR(1)
            wRegTmp = GetRegValue(byteREG3);
            // LSR clears N and moves the old bit 0 into C; V is then N xor C, which equals C, and
            // S is N xor V. 0x03 becomes 0x01 with C = 1 and V = 1.
            wValDec = (wRegTmp >> 0x01) & 0x7F;
            SetRegValue(byteREG3, wValDec);
            FlagN = false;
            FlagZ = !GetBitStatus(wValDec, 0x07) &
                    !GetBitStatus(wValDec, 0x06) &
                    !GetBitStatus(wValDec, 0x05) &
                    !GetBitStatus(wValDec, 0x04) &
                    !GetBitStatus(wValDec, 0x03) &
                    !GetBitStatus(wValDec, 0x02) &
                    !GetBitStatus(wValDec, 0x01) &
                    !GetBitStatus(wValDec, 0x00);
            FlagC = GetBitStatus(wRegTmp, 0x00);
            FlagV = FlagN ^ FlagC;
            FlagS = FlagN ^ FlagV;
            UseCycle = 1;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x07:
            #region ROR
            // ROR example: 0x01 with C = 1 becomes 0x80, with C = 1 and N = 1, so V = 0.
            wRegTmp = GetRegValue(byteREG3);
            // The old carry goes into bit 7.
            wValDec = ((wRegTmp >> 0x01) & 0x7F) | (FlagC ? 0x80u : 0x00u);
            SetRegValue(byteREG3, wValDec);
            FlagN = GetBitStatus(wValDec, 0x07);
            FlagZ = !GetBitStatus(wValDec, 0x07) &
                    !GetBitStatus(wValDec, 0x06) &
                    !GetBitStatus(wValDec, 0x05) &
                    !GetBitStatus(wValDec, 0x04) &
                    !GetBitStatus(wValDec, 0x03) &
                    !GetBitStatus(wValDec, 0x02) &
                    !GetBitStatus(wValDec, 0x01) &
                    !GetBitStatus(wValDec, 0x00);
            FlagC = GetBitStatus(wRegTmp, 0x00);
            FlagV = FlagN ^ FlagC;
            FlagS = FlagN ^ FlagV;
            UseCycle = 1;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x08:
            #region E, SE 계열
            // For low nibble 8, bits 8 to 4 choose among the flag set and clear operations and the
            // returns: SET is 0x9468 (6), SEI is 0x9478 (7), RET is 0x9508 (16) and RETI is 0x9518
            // (17).
            uint wRegFlag = (_uiData / 0b0001_0000) % 32;
            switch (wRegFlag) {
            case 0x00:
            #region SEC
            FlagC = true;
            UseCycle = 1;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x06:
            #region SET
            FlagT = true;
            UseCycle = 1;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x07:
            #region SEI
            FlagI = true;
            UseCycle = 1;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x0E:
            #region CLT
            FlagT = false;
            UseCycle = 1;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x0F:
            #region CLI
            oMicom.TotalInterruptEnable = false;
            FlagI = false;
            UseCycle = 1;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x10:
            #region RET
            try {
                // RET pops the high byte first, because C# evaluates the left operand of + before
                // the right, which matches the low-then-high push order of CALL, RCALL and the
                // timer. Any exception here shows a message box and exits the application.
                UseCycle = 4;// Stack Pop 2번해야 되고
                uint newPC = 0x00;
                newPC = (StackPop() << 0x08) + (StackPop());
                NowPC = Convert.ToInt32(newPC);

            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, "스택 사용이 비정상적입니다. 확인해 주세요");
                Application.Exit();
            }
            #endregion
            break;
            case 0x11:
            #region RETI
            UseCycle = 4;// Stack Pop 2번해야 되고
            // RETI pops in the same order as RET and then sets I, so the timer block can fire
            // again on the next step.
            uint retiPC = (StackPop() << 0x08) + (StackPop());
            NowPC = Convert.ToInt32(retiPC);
            FlagI = true;
            #endregion
            break;
            default:
            #region WORDCONST
            System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](928):wordConst:" + wRegFlag.ToString("X"));
            #endregion
            break;
            }
            break;
            #endregion
            case 0x0A:
            #region DEC
            uint wordRegValue = GetRegValue(byteREG3);
            // A register holding 0 underflows to 0xFFFFFFFF, which triggers the trace line and is
            // stored as 0xFF by SetRegValue. C is left alone; V is set only when the result is
            // 0x7F, that is, after 0x80.
            uint wordRegResult = wordRegValue - 0x01;
            if (wordRegResult >= 0x100) {
                System.Diagnostics.Trace.Write(" DEC  R24 if (R >= 0x100) ");
            }
            SetRegValue(byteREG3, wordRegResult);
            FlagV = ((!GetBitStatus(wordRegResult, 0x07)) &
                          GetBitStatus(wordRegResult, 0x06) &
                          GetBitStatus(wordRegResult, 0x05) &
                          GetBitStatus(wordRegResult, 0x04) &
                          GetBitStatus(wordRegResult, 0x03) &
                          GetBitStatus(wordRegResult, 0x02) &
                          GetBitStatus(wordRegResult, 0x01) &
                          GetBitStatus(wordRegResult, 0x00));
            FlagN = GetBitStatus(wordRegResult, 0x07);
            FlagZ = !GetBitStatus(wordRegResult, 0x07) &
                    !GetBitStatus(wordRegResult, 0x06) &
                    !GetBitStatus(wordRegResult, 0x05) &
                    !GetBitStatus(wordRegResult, 0x04) &
                    !GetBitStatus(wordRegResult, 0x03) &
                    !GetBitStatus(wordRegResult, 0x02) &
                    !GetBitStatus(wordRegResult, 0x01) &
                    !GetBitStatus(wordRegResult, 0x00);
            FlagS = FlagN ^ FlagV;
            UseCycle = 1;
            NowPC += PC_STEP;
            #endregion
            break;
            case 0x0C:
            #region JMP
            // JMP takes its target word address whole from the next program word; the address bits
            // in the first word are not read.
            uint wordJMPNewPC = oMicom.ProgramMemory[NowPC + PC_STEP];
            UseCycle = 3;
            NowPC = Convert.ToInt32(wordJMPNewPC);
            #endregion
            break;
            case 0x0E:
            #region CALL
            // CALL joins both words into 32 bits, first word high and second word low. The mask
            // 0x01F00000 takes bits 24 to 20, and shifting right by 3 moves them to bits 21 to 17;
            // bits 16 to 0 come from the low mask. For CALL 0x0123, with words 0x940E and 0x0123,
            // the high part is 0 and the target is 0x123.
            uint wordCall = _uiData << 0x10;
            wordCall |= oMicom.ProgramMemory[NowPC + PC_STEP];
            uint wordHighBits = (wordCall & 0x01F00000) >> 0x03;
            uint wordLowBits = (wordCall & 0b1_1111_1111_1111_1111);

            uint wordNewPC = wordLowBits | wordHighBits;
            // The return address skips both words of CALL; only its low 16 bits are pushed, low
            // byte first, as in RCALL.
            uint wordReturnPC = (uint)(NowPC + PC_STEP + PC_STEP);
            StackPush(wordReturnPC & 0xFF);
            StackPush((wordReturnPC >> 0x08) & 0xFF);
            UseCycle = 4;
            NowPC = Convert.ToInt32(wordNewPC);
            #endregion
            break;
            default:
            System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](9,2):wordSubb:" + wordSubb.ToString("X")); break;
            }
        }
        /// <summary>
        /// ADIW / SBIW : 1001 011x KKdd KKKK
        /// </summary>
        /// <param name="_uiData"></param>
        public void ParseNibble93(uint _uiData) {
            // The two-bit d field picks the pair base R24, R26, R28 or R30. K joins bits 7 and 6
            // with bits 3 to 0, for a value from 0 to 63. Bit 8 set means SBIW; clear means ADIW.
            uint wordRegD = ((_uiData / 0b1_0000) % 4) * 2 + 24; // 결과값 저장될, 연산된 이후의 값을 저장
            uint wordConst = 16 * ((_uiData / 0b100_0000) % 4) + (_uiData % 16);
            if (GetBitStatus(_uiData, 0x08))
                #region SBIW(1001011)
            {
                // SBIW example: R25:R24 = 0x0000 minus 1 gives 0xFFFFFFFF, stored as 0xFFFF. C = 1
                // because result bit 15 is set while operand bit 15 is clear, N = 1, V = 0 and Z =
                // 0.
                uint wDiff = ((uint)GetRegValue(wordRegD + 1) << 0x08) +
                             GetRegValue(wordRegD);
                uint wCalc = wDiff - wordConst;
                SetRegValue(wordRegD + 1, ((wCalc >> 0x08) & 0x00FF));
                SetRegValue(wordRegD, (wCalc & 0x00FF));
                FlagC = GetBitStatus(wCalc, 0x0F) &
                        !GetBitStatus(wDiff, 0x0F);
                FlagZ = !GetBitStatus(wCalc, 0x0F) &
                        !GetBitStatus(wCalc, 0x0E) &
                        !GetBitStatus(wCalc, 0x0D) &
                        !GetBitStatus(wCalc, 0x0C) &
                        !GetBitStatus(wCalc, 0x0B) &
                        !GetBitStatus(wCalc, 0x0A) &
                        !GetBitStatus(wCalc, 0x09) &
                        !GetBitStatus(wCalc, 0x08) &
                        !GetBitStatus(wCalc, 0x07) &
                        !GetBitStatus(wCalc, 0x06) &
                        !GetBitStatus(wCalc, 0x05) &
                        !GetBitStatus(wCalc, 0x04) &
                        !GetBitStatus(wCalc, 0x03) &
                        !GetBitStatus(wCalc, 0x02) &
                        !GetBitStatus(wCalc, 0x01) &
                        !GetBitStatus(wCalc, 0x00);
                FlagN = GetBitStatus(wCalc, 0x0F);
                FlagV = GetBitStatus(wDiff, 0x0F) &
                        !GetBitStatus(wCalc, 0x0F);
                FlagS = FlagN ^ FlagV;

                UseCycle = 2;
                NowPC += PC_STEP;
            }
            #endregion
            else {
                #region ADIW(1001010)
                uint wSum = ((uint)GetRegValue(wordRegD + 1) << 0x08) +
                             GetRegValue(wordRegD);

                uint wCalc = wSum + wordConst;
                // ADIW masks to 16 bits before setting the flags: 0xFFFF + 1 stores 0x0000, with Z
                // = 1, C = 1 because operand bit 15 is set while result bit 15 is clear, and V =
                // 0.
                wCalc &= 0x0000FFFF;
                SetRegValue(wordRegD + 1, ((wCalc >> 0x08) & 0x00FF));
                SetRegValue(wordRegD, (wCalc & 0x00FF));
                FlagV = !GetBitStatus(wSum, 0x0F) &
                        GetBitStatus(wCalc, 0x0F);
                FlagN = GetBitStatus(wCalc, 0x0F);
                FlagS = FlagN ^ FlagV;
                FlagZ = !GetBitStatus(wCalc, 0x0F) &
                        !GetBitStatus(wCalc, 0x0E) &
                        !GetBitStatus(wCalc, 0x0D) &
                        !GetBitStatus(wCalc, 0x0C) &
                        !GetBitStatus(wCalc, 0x0B) &
                        !GetBitStatus(wCalc, 0x0A) &
                        !GetBitStatus(wCalc, 0x09) &
                        !GetBitStatus(wCalc, 0x08) &
                        !GetBitStatus(wCalc, 0x07) &
                        !GetBitStatus(wCalc, 0x06) &
                        !GetBitStatus(wCalc, 0x05) &
                        !GetBitStatus(wCalc, 0x04) &
                        !GetBitStatus(wCalc, 0x03) &
                        !GetBitStatus(wCalc, 0x02) &
                        !GetBitStatus(wCalc, 0x01) &
                        !GetBitStatus(wCalc, 0x00);
                FlagC = !GetBitStatus(wCalc, 0x0F) &
                        GetBitStatus(wSum, 0x0F);
                UseCycle = 2;
                NowPC += PC_STEP;
            }
            #endregion
            return;
        }
        /// <summary>
        /// CBI : 1001 1000 AAAA Abbb, SBIC : 1001 1001 AAAA Abbb
        /// </summary>
        /// <param name="_uiData"></param>
        public void ParseNibble94(uint _uiData) {
            // The five-bit I/O address sits in bits 7 to 3 and the bit number in bits 2 to 0;
            // adding 0x20 gives the data-space address. CBI 0x18, 3, encoded as 0x98C3, targets
            // 0x38, which is PORTB, so clearing the bit goes through SetDataSpace and re-drives
            // port B's pins. Bit 8 set means SBIC, which skips when the bit is clear.
            uint wordBit = _uiData % 0x8;
            uint byteREG = (_uiData >> 0x03) & 0b11111;
            if (GetBitStatus(_uiData, 0x08)) {
                SkipIf(!GetBitStatus(GetDataSpace((byte)(0x20 + byteREG)), wordBit));
                return;
            }
            uint wvalTemp = SetBitStatus(GetDataSpace((byte)(0x20 + byteREG)), wordBit, false);
            SetDataSpace((byte)(0x20 + byteREG), (byte)wvalTemp);
            UseCycle = 2;
            NowPC += PC_STEP;
        }
        /// <summary>
        /// SBI : 1001 1010 AAAA Abbb, SBIS : 1001 1011 AAAA Abbb
        /// </summary>
        /// <param name="_uiData"></param>
        public void ParseNibble95(uint _uiData) {
            // Same fields as ParseNibble94; SBI sets the bit and rewrites the port, and SBIS skips
            // when the bit is set.
            uint wordAddr = (_uiData >> 0x03) & 0b11111;
            uint wordBit = _uiData % 0x8;
            wordAddr += 0x0020;
            if (GetBitStatus(_uiData, 0x08)) {
                SkipIf(GetBitStatus(GetDataSpace(wordAddr), wordBit));
                return;
            }
            uint byteBitStatus = SetBitStatus(GetDataSpace(wordAddr), wordBit, true);
            SetDataSpace((byte)wordAddr, (byte)byteBitStatus);
            UseCycle = 2;
            NowPC += PC_STEP;
        }
        /// <summary>
        /// SBRC, SBRS, SBIC and SBIS skip the next instruction in two cycles, or go on to it in
        /// one. The skip always moves two words, which assumes the skipped instruction is one word
        /// long.
        /// </summary>
        void SkipIf(bool _bSkip) {
            if (_bSkip) {
                UseCycle = 2;
                NowPC += PC_STEP;
                NowPC += PC_STEP; // 2번 점프해서, 1개 실행 없이 간다.
            } else {
                UseCycle = 1;
                NowPC += PC_STEP;
            }
        }
        /// <summary>
        /// Words whose bits 11 to 9 are 6 share the multiply path with those where they are 7. Bit
        /// 9 differs between them, and GetRegR2 uses it as the high bit of r, so together they
        /// cover R0 to R31 as the source.
        /// </summary>
        public void ParseNibble96(uint _uiData) {
            ParseNibble97(_uiData);
        }
        public void ParseNibble97(uint _uiData) {
            uint wordRegD = GetRegD1(_uiData);
            uint wordRegR = GetRegR2(_uiData);
            uint valRegD = GetRegValue(wordRegD);
            uint valRegR = GetRegValue(wordRegR);
            // Unsigned 8-by-8 multiply; the 16-bit product goes to R1:R0, and the operand
            // registers keep their values unless they are R0 or R1. R16 = 0x10 and R17 = 0x20 give
            // 0x0200: R0 = 0x00 and R1 = 0x02, with Z = 0 and C = 0 from bit 15.
            uint wvalMul = valRegD * valRegR;
            SetRegValue(0x00, ((wvalMul & 0x00FF)));
            SetRegValue(0x01, (((wvalMul >> 0x08) & 0x00FF)));
            FlagZ = !GetBitStatus(wvalMul, 0x0F) &
                           !GetBitStatus(wvalMul, 0x0E) &
                           !GetBitStatus(wvalMul, 0x0D) &
                           !GetBitStatus(wvalMul, 0x0C) &
                           !GetBitStatus(wvalMul, 0x0B) &
                           !GetBitStatus(wvalMul, 0x0A) &
                           !GetBitStatus(wvalMul, 0x09) &
                           !GetBitStatus(wvalMul, 0x08) &
                           !GetBitStatus(wvalMul, 0x07) &
                           !GetBitStatus(wvalMul, 0x06) &
                           !GetBitStatus(wvalMul, 0x05) &
                           !GetBitStatus(wvalMul, 0x04) &
                           !GetBitStatus(wvalMul, 0x03) &
                           !GetBitStatus(wvalMul, 0x02) &
                           !GetBitStatus(wvalMul, 0x01) &
                           !GetBitStatus(wvalMul, 0x00);
            FlagC = GetBitStatus(wvalMul, 0x0F);
            UseCycle = 2;
            NowPC += PC_STEP;
        }
        /// <summary>
        /// LDD and STD words with q bit 5 set start with 1010, so they reuse ParseNibble8's
        /// decoding.
        /// </summary>
        public void ParseNibbleA(uint _uiData) {
            ParseNibble8(_uiData);
        }
        /// <summary>
        /// IN / OUT : 1011 sAAd dddd AAAA
        /// </summary>
        public void ParseNibbleB(uint _uiData) {
            uint wordRegD = (_uiData / 0b0000_1_0000) % 32;
            byte byteTemp = GetRegValue(wordRegD);
            // The six-bit I/O address joins bits 10 and 9, as the high part, with bits 3 to 0;
            // adding REG_COUNT (32) gives the data-space address. OUT 0x18, R16, encoded as
            // 0xBB08, writes R16 to 0x38, which is PORTB, and so drives port B's pins. Bit 11 set
            // means OUT; clear means IN.
            uint wordRegA = 16 * ((_uiData / 0b10_0000_0000) % 4) + (_uiData % 16);
            if (Convert.ToBoolean((_uiData >> 0x0B) & 1)) {// out : 1
                wordRegA += REG_COUNT;
                // The address is at most 95, so the byte mask and Convert.ToByte never change it.
                SetDataSpace(Convert.ToByte((wordRegA) & (0xFF)), byteTemp);
            } else {
                wordRegA += REG_COUNT;
                // IN reads through GetDataSpace, so reading a PINx address samples the pins.
                byteTemp = GetDataSpace(wordRegA);
                SetRegValue(wordRegD, byteTemp);
            }
            UseCycle = 1;
            NowPC += PC_STEP;
        }
        /// <summary>
        /// RJMP : 1100 kkkk kkkk kkkk
        /// </summary>
        public void ParseNibbleC(uint _uiData) {
            // k is a 12-bit two's-complement word offset from the next instruction. For k above
            // 0x7FF, NowPC + k - 0xFFF equals NowPC + 1 + (k - 0x1000), so k = 0xFFF jumps back to
            // NowPC itself. For positive k the target is NowPC + k + 1, so k = 5 lands six words
            // ahead. A target below 0 makes Convert.ToUInt32 throw OverflowException.
            uint wdByteK12 = _uiData % 0x1000;
            if (wdByteK12 > 0x7FF) {
                wdByteK12 = Convert.ToUInt32(NowPC + wdByteK12 - 0x0FFF);
            } else {
                wdByteK12 = Convert.ToUInt32(NowPC + wdByteK12 + PC_STEP);
            }
            UseCycle = 2;
            NowPC = Convert.ToInt32(wdByteK12);
        }
        /// <summary>
        /// D : 1101 kkkk kkkk kkkk
        /// rcall NN(12 bit)
        /// </summary>
        /// <param name="_uiData"></param>
        public void ParseNibbleD(uint _uiData) {
            uint wdByteK12 = _uiData % 0x1000;
            if (wdByteK12 > 0x7FF) {
                wdByteK12 = Convert.ToUInt32(NowPC + wdByteK12 - 0x0FFF);
            } else {
                wdByteK12 = Convert.ToUInt32(NowPC + wdByteK12 + PC_STEP);
            }
            // The return address is the next word, pushed low byte then high byte so that RET can
            // pop them in reverse.
            uint retAddr = Convert.ToUInt32(NowPC + PC_STEP);
            StackPush((retAddr) & 0x00FF);
            StackPush(((retAddr >> 8) & 0x00FF));
            UseCycle = 3;
            NowPC = Convert.ToInt32(wdByteK12);
        }
        public void ParseNibbleE(uint _uiData) {
            // LDI takes K from bits 11 to 8 and 3 to 0, and the register R16 to R31 from bits 7 to
            // 4 plus 16. 0xEA05 loads 0xA5 into R16. No flags change.
            uint wordConst = (_uiData % 0b1_0000) + (16 * ((_uiData / 0b1_0000_0000) % 16));
            uint byteReg = ((_uiData / 0b1_0000) % 0b1_0000) + 16;
            SetRegValue(byteReg, wordConst);
            UseCycle = 1;
            NowPC += PC_STEP;
        }
        /// <summary>
        /// 1111 00-- : BRBS (조건 분기)
        /// 1111 01-- : BRBC (조건 분기)
        /// 1111 100- : BLD (비트 로드)
        /// 1111 101- : BST (비트 저장)
        /// 1111 11-- : SBRC / SBRS
        /// </summary>
        /// <param name="_uiData"></param>
        public void ParseNibbleF(uint _uiData) {
            // Bits 11 and 10 select the group: 00 is BRBS, 01 BRBC, 10 BLD and BST, and 11 SBRC
            // and SBRS.
            uint wByte2 = (_uiData / 0b100_0000_0000) % 4;
            if (wByte2 == 0) {
                ParseNibbleF0(_uiData);
            } else if (wByte2 == 1) {
                ParseNibbleF1(_uiData);
            } else if (wByte2 == 2) {
                ParseNibbleF2(_uiData);
            } else if (wByte2 == 3) {
                ParseNibbleF3(_uiData);
            } else {
                System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](F):wordSub" + wByte2.ToString("X"));
            }
        }
        /// <summary>
        /// 조건 분기
        /// </summary>
        /// <param name="_uiData">입력 값</param>
        public void ParseNibbleF0(uint _uiData) {
            // The low three bits name the SREG bit tested, and k sits in bits 9 to 3 as a 7-bit
            // two's-complement offset. The target is computed before the switch, even when the
            // branch is not taken: k = 0x7F gives NowPC + 0x7F - 0x7F, the branch itself, and k =
            // 3 gives NowPC + 4.
            uint wordSubb = _uiData % 8;
            int wByte7 = Convert.ToInt32((_uiData / 8) % 128);
            if (wByte7 > 0b0011_1111) {
                wByte7 = NowPC + wByte7 - 0b111_1111;
            } else {
                wByte7 = NowPC + wByte7 + PC_STEP;
            }
            // BRBS s, k : 1111 00kk kkkk ksss
            switch (wordSubb) {
            // Only bits C (0), Z (1) and S (4, taken as N xor V) are handled; a taken branch costs
            // two cycles and a fall-through one.
            case 0x00:
            #region BRCS
            if (FlagC) {
                UseCycle = 2;
                NowPC = wByte7;
            } else {
                UseCycle = 1;
                NowPC += PC_STEP;
            }
            #endregion
            break;
            case 0x01:
            #region BREQ
            if (FlagZ) {
                UseCycle = 2;
                NowPC = wByte7;
            } else {
                UseCycle = 1;
                NowPC += PC_STEP;
            }
            #endregion
            break;
            case 0x02:
            System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](F02):"); break;
            case 0x03:
            System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](F03):"); break;
            case 0x04:
            #region BRLT
            if (FlagN ^ FlagV) {
                UseCycle = 2;
                NowPC = wByte7;
            } else {
                UseCycle = 1;
                NowPC += PC_STEP;
            }
            #endregion
            break;
            case 0x05:
            System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](F05):"); break;
            case 0x06:
            System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](F06):"); break;
            case 0x07:
            System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](F07):"); break;
            default:
            System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](F0:" + wordSubb.ToString("X")); break;
            }
        }
        /// <summary>
        /// 조건 분기
        /// 1111 01kk kkkk ksss
        /// BRCC, BRNE, BRGE, BRTC
        /// </summary>
        /// <param name="_uiData"></param>
        public void ParseNibbleF1(uint _uiData) {
            uint wordSubb = _uiData % 0b1000;
            // Same offset rule as ParseNibbleF0, with unsigned arithmetic: for k above 63, (NowPC
            // - 127) + k equals NowPC + 1 + (k - 128). The switch handles C, Z, S as N xor V, and
            // T, branching in each case when the flag is clear.
            uint wordConst = (_uiData / 0b1000) % 128;
            if (wordConst > 63) {
                wordConst = (uint)(NowPC - 127) + wordConst;
            } else {
                wordConst = Convert.ToUInt32(NowPC + wordConst + PC_STEP);
            }
            // BRBC
            switch (wordSubb) {
            case 0x00:
            #region BRCC
            if (!FlagC) {
                UseCycle = 2;
                NowPC = Convert.ToInt32(wordConst);
            } else {
                UseCycle = 1;
                NowPC += PC_STEP;
            }
            #endregion
            break;
            case 0x01:
            #region BRNE
            if (!FlagZ) {
                UseCycle = 2;
                NowPC = Convert.ToInt32(wordConst);
            } else {
                UseCycle = 1;
                NowPC += PC_STEP;
            }
            #endregion
            break;
            case 0x04:
            #region BRGE
            if (!(FlagN ^ FlagV)) {
                UseCycle = 2;
                NowPC = Convert.ToInt32(wordConst);
            } else {
                UseCycle = 1;
                NowPC += PC_STEP;
            }
            #endregion
            break;
            case 0x06:
            #region BRTC
            if (!FlagT) {
                UseCycle = 2;
                NowPC = Convert.ToInt32(wordConst);
            } else {
                UseCycle = 1;
                NowPC += PC_STEP;
            }
            #endregion
            break;
            default:
            System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](F1):wordSubb:" + wordSubb.ToString("X")); break;
            }
        }
        /// <summary>
        /// BLD / BST
        /// 1111 100d dddd 0bbb
        /// 1111 101d dddd 0bbb
        /// </summary>
        /// <param name="_uiData"></param>
        public void ParseNibbleF2(uint _uiData) {
            uint wordRegD = (_uiData / 0b1_0000) % 32;
            uint wordRegB = _uiData % 0b1000;
            // The mode joins bit 3 with bit 9 doubled: 0 is BLD and 2 is BST, while bit 3 set
            // gives 1 or 3, which only write a trace line.
            uint wordSubb = (_uiData / 0b1000) % 2 + 2 * ((_uiData / 0b10_0000_0000) % 2);
            uint wordRegValD = GetRegValue(wordRegD);
            // BLD R,b (Bit Load from T to r)
            if (wordSubb == 0) {
                // BLD copies T into bit b of Rd: T = 1 and b = 2 on 0x00 give 0x04.
                byte byteTmp = Convert.ToByte(SetBitStatus(wordRegValD, wordRegB, FlagT));
                SetRegValue(wordRegD, byteTmp);
                UseCycle = 1;
                NowPC += PC_STEP;
            } else if (2 == wordSubb) {
                // BST copies bit b of Rd into T; the trace line that follows is written on every
                // BST.
                FlagT = GetBitStatus(wordRegValD, wordRegB);
                UseCycle = 1;
                NowPC += PC_STEP;
                System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](F22):BST");
            } else {
                System.Diagnostics.Trace.Write(NowPC.ToString("X") + "[추가요청](F2):" + wordSubb.ToString("X"));
            }
        }
        /// <summary>
        /// SBRC / SBRS : 1111 11sr rrrr 0bbb
        /// Rr의 b번째 비트를 확인하여 조건이 맞으면 다음 명령을 건너뛴다.
        /// </summary>
        /// <param name="_uiData"></param>
        public void ParseNibbleF3(uint _uiData) {
            // Operator precedence makes this (bit 3) * 2 + bit 9, so SBRC gives 0 and SBRS gives
            // 1. Words with bit 3 set give 2 or 3, have no case, and leave NowPC unchanged.
            uint wordSubb = (_uiData / 0b1000) % 2 * 2 + _uiData / 0b10_0000_0000 % 2;
            uint wordRegAD = (_uiData / 0b1_0000) % 32;
            uint wordRegB = (_uiData) % 8;
            switch (wordSubb) {
            case 0x00:
            #region SBRC
            // SBRC skips when bit b of Rr is clear, and SBRS below skips when it is set; for SBRS
            // R16, 7 with R16 = 0x80, SkipIf moves two words.
            SkipIf(!GetBitStatus(GetRegValue(wordRegAD), wordRegB));
            #endregion
            break;
            case 0x01:
            #region SBRS
            SkipIf(GetBitStatus(GetRegValue(wordRegAD), wordRegB));
            #endregion
            break;
            }
        }
    #endregion
    #region Skin 변경부
        /// <summary>
        /// Rebuilds all 48 port pins in port order A to F, bit 0 first. Each PORTs entry takes
        /// PartPins.Count just before AddPartPin, which is the new pin's index as long as
        /// AddPartPin appends it. All six ports sit in one column at x = -1, with a gap between
        /// groups of eight.
        /// </summary>
        public void Skin0() {
            PartSize = new Size(14, 81);
            PartPins.Clear();
            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, ((1 + i)) * 2);
                partPin.Name = "PA" + i;
                partPin.ePartPinValueInput += new eventPartPinValueInput(partPin_ePartPinValueChanged);
                PORTs[(int)PORTARRAY_NUM.A, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }

            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, ((1 + i + 10)) * 2);
                partPin.Name = "PB" + i;
                partPin.ePartPinValueInput += new eventPartPinValueInput(partPin_ePartPinValueChanged);
                PORTs[(int)PORTARRAY_NUM.B, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }

            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, 1 + ((i + 20) * 2));
                partPin.Name = "PC" + i;
                partPin.ePartPinValueInput += new eventPartPinValueInput(partPin_ePartPinValueChanged);
                PORTs[(int)PORTARRAY_NUM.C, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }

            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, 1 + ((i + 30) * 2));
                partPin.Name = "PD" + i;
                partPin.ePartPinValueInput += new eventPartPinValueInput(partPin_ePartPinValueChanged);
                PORTs[(int)PORTARRAY_NUM.D, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }

            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, 1 + ((i + 40) * 2));
                partPin.Name = "PE" + i;
                partPin.ePartPinValueInput += new eventPartPinValueInput(partPin_ePartPinValueChanged);
                PORTs[(int)PORTARRAY_NUM.E, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }

            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, 1 + ((i + 50) * 2));
                partPin.Name = "PF" + i;
                partPin.ePartPinValueInput += new eventPartPinValueInput(partPin_ePartPinValueChanged);
                PORTs[(int)PORTARRAY_NUM.F, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }
        }
        /// <summary>
        /// Still creates all 48 pins so that PORTs stays complete, but places only ports C and D;
        /// the other pins get location (-1, -1). Port D is laid out in reverse, with PD7 at the top
        /// and PD0 at the bottom, and port C below it.
        /// </summary>
        public void Skin1() {
            PartSize = new Size(14, 39);

            PartPins.Clear();

            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, -1);
                partPin.Name = "PA" + i;
                partPin.ePartPinValueInput += new eventPartPinValueInput(partPin_ePartPinValueChanged);
                PORTs[(int)PORTARRAY_NUM.A, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }

            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, -1);
                partPin.Name = "PB" + i;
                partPin.ePartPinValueInput += new eventPartPinValueInput(partPin_ePartPinValueChanged);
                PORTs[(int)PORTARRAY_NUM.B, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }

            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, 1 + ((i + 10) * 2));
                partPin.Name = "PC" + i;
                partPin.ePartPinValueInput += new eventPartPinValueInput(partPin_ePartPinValueChanged);
                PORTs[(int)PORTARRAY_NUM.C, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }

            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, (1 + (7 - i)) * 2);
                partPin.Name = "PD" + i;
                partPin.ePartPinValueInput += new eventPartPinValueInput(partPin_ePartPinValueChanged);
                PORTs[(int)PORTARRAY_NUM.D, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }

            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, -1);
                partPin.Name = "PE" + i;
                partPin.ePartPinValueInput += new eventPartPinValueInput(partPin_ePartPinValueChanged);
                PORTs[(int)PORTARRAY_NUM.E, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }

            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, -1);
                partPin.Name = "PF" + i;
                partPin.ePartPinValueInput += new eventPartPinValueInput(partPin_ePartPinValueChanged);
                PORTs[(int)PORTARRAY_NUM.F, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }
        }
        /// <summary>
        /// Like Skin1, but places ports C and E, with E reversed. The pins of ports A, B and D are
        /// created without the value-input handler.
        /// </summary>
        public void Skin_PC_PE() {
            PartSize = new Size(14, 39);
            PartPins.Clear();

            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, -1);
                partPin.Name = "PA" + i;
                PORTs[(int)PORTARRAY_NUM.A, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }

            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, -1);
                partPin.Name = "PB" + i;
                PORTs[(int)PORTARRAY_NUM.B, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }

            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, 1 + ((i + 10) * 2));
                partPin.Name = "PC" + i;
                partPin.ePartPinValueInput += new eventPartPinValueInput(partPin_ePartPinValueChanged);
                PORTs[(int)PORTARRAY_NUM.C, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }

            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, -1);
                partPin.Name = "PD" + i;
                PORTs[(int)PORTARRAY_NUM.D, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }

            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, (1 + (7 - i)) * 2);
                partPin.Name = "PE" + i;
                partPin.ePartPinValueInput += new eventPartPinValueInput(partPin_ePartPinValueChanged);
                PORTs[(int)PORTARRAY_NUM.E, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }

            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, -1);
                partPin.Name = "PF" + i;
                partPin.ePartPinValueInput += new eventPartPinValueInput(partPin_ePartPinValueChanged);
                PORTs[(int)PORTARRAY_NUM.F, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }
        }
        /// <summary>
        /// Places only port E, with PE0 at the top, in a part sized for one group; the pins of
        /// ports A to D have no value-input handler.
        /// </summary>
        public void Skin_PORTE() {
            PartSize = new Size(14, 19);
            PartPins.Clear();

            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, -1);
                partPin.Name = "PA" + i;
                PORTs[(int)PORTARRAY_NUM.A, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }

            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, -1);
                partPin.Name = "PB" + i;
                PORTs[(int)PORTARRAY_NUM.B, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }

            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, -1);
                partPin.Name = "PC" + i;
                PORTs[(int)PORTARRAY_NUM.C, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }

            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, -1);
                partPin.Name = "PD" + i;
                PORTs[(int)PORTARRAY_NUM.D, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }

            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, (1 + i) * 2);
                partPin.Name = "PE" + i;
                partPin.ePartPinValueInput += new eventPartPinValueInput(partPin_ePartPinValueChanged);
                PORTs[(int)PORTARRAY_NUM.E, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }

            for (int i = 0; i < 8; i++) {
                PartPin partPin = new PartPin(UnitName);
                partPin.PinLocation = new Point(-1, -1);
                partPin.Name = "PF" + i;
                partPin.ePartPinValueInput += new eventPartPinValueInput(partPin_ePartPinValueChanged);
                PORTs[(int)PORTARRAY_NUM.F, i] = Convert.ToByte(PartPins.Count);
                AddPartPin(partPin);
            }
        }
    #endregion

        #region DEBUG
        /// <summary>
        /// The Conditional attribute removes every call to this method unless PORT_DEBUG is defined
        /// where the call is built.
        /// </summary>
        [System.Diagnostics.Conditional("PORT_DEBUG")]
        public void DebugTrace() {
        }
        #endregion

        /// <summary>
        /// Calls are also removed without PORT_DEBUG. The enqueue followed by a dequeue keeps the
        /// window at the 100 entries InitRun put in, dropping the oldest address.
        /// </summary>
        [System.Diagnostics.Conditional("PORT_DEBUG")]
        public void EnQueueAddress(int _addr) {
            m_pcQueue.Enqueue(_addr);
            m_pcQueue.Dequeue();
        }

        /// <summary>
        /// Word address where the timer block in DoWork continues on a compare match.
        /// </summary>
        enum ATMEGA128_IS_ADDR : int {
            TIMER0_COMP = 0x1E,
        }
    }
}
