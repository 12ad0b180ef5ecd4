/*
 * Holds a static table of 256 packed dot patterns indexed by character code. Each entry is a
 * ulong, the same type SetValue on the LCD control takes. The table is filled only when an LCDFont
 * instance is constructed.
 */
namespace ElraRex
{
    public class LCDFont
    {
        /// <summary>
        /// Shared by all instances and all zero until the first LCDFont is constructed. Each later
        /// construction writes all 256 entries again with the same values.
        /// </summary>
        public static ulong[] LCD_FONT = new ulong[256];
        /// <summary>
        /// Code that reads LCD_FONT must create an LCDFont at least once first, or it will read
        /// only zeros.
        /// </summary>
        public LCDFont()
        {

            // Codes 0 through 31 have no pattern. A zero entry fed to SetValue clears all 40 dots
            // of a cell, because 0 % 2 is 0 at every step.
            LCD_FONT[0] = (0x000UL);
            LCD_FONT[1] = (0x000UL);
            LCD_FONT[2] = (0x000UL);
            LCD_FONT[3] = (0x000UL);
            LCD_FONT[4] = (0x000UL);
            LCD_FONT[5] = (0x000UL);
            LCD_FONT[6] = (0x000UL);
            LCD_FONT[7] = (0x000UL);
            LCD_FONT[8] = (0x000UL);
            LCD_FONT[9] = (0x000UL);
            LCD_FONT[10] = (0x000UL);
            LCD_FONT[11] = (0x000UL);
            LCD_FONT[12] = (0x000UL);
            LCD_FONT[13] = (0x000UL);
            LCD_FONT[14] = (0x000UL);
            LCD_FONT[15] = (0x000UL);
            LCD_FONT[16] = (0x000UL);
            LCD_FONT[17] = (0x000UL);
            LCD_FONT[18] = (0x000UL);
            LCD_FONT[19] = (0x000UL);
            LCD_FONT[20] = (0x000UL);
            LCD_FONT[21] = (0x000UL);
            LCD_FONT[22] = (0x000UL);
            LCD_FONT[23] = (0x000UL);
            LCD_FONT[24] = (0x000UL);
            LCD_FONT[25] = (0x000UL);
            LCD_FONT[26] = (0x000UL);
            LCD_FONT[27] = (0x000UL);
            LCD_FONT[28] = (0x000UL);
            LCD_FONT[29] = (0x000UL);
            LCD_FONT[30] = (0x000UL);
            LCD_FONT[31] = (0x000UL);
            
            // Code 32 is also blank.
            LCD_FONT[32] = (0x000UL);
            
            // Codes 33 through 127 hold nonzero patterns that fit within 40 bits, the amount
            // SetValue reads.
            LCD_FONT[33] = (4295102596UL);
            LCD_FONT[34] = (10570UL);
            LCD_FONT[35] = (11105828170UL);
            LCD_FONT[36] = (4819720132UL);
            LCD_FONT[37] = (26610901603UL);
            LCD_FONT[38] = (23946401062UL);
            LCD_FONT[39] = (2182UL);
            LCD_FONT[40] = (8726317192UL);
            LCD_FONT[41] = (2290360450UL);
            LCD_FONT[42] = (156718208UL);
            LCD_FONT[43] = (139432064UL);
            LCD_FONT[44] = (2287992832UL);
            LCD_FONT[45] = (1015808UL);
            LCD_FONT[46] = (6643777536UL);
            LCD_FONT[47] = (1145323520UL);
            
            LCD_FONT[48] = (15623448110UL);
            LCD_FONT[49] = (15170932932UL);
            LCD_FONT[50] = (33357578798UL);
            LCD_FONT[51] = (15619854623UL);
            LCD_FONT[52] = (8891181448UL);
            LCD_FONT[53] = (15620127807UL);
            LCD_FONT[54] = (15621129292UL);
            LCD_FONT[55] = (2216829471UL);
            LCD_FONT[56] = (15621113390UL);
            LCD_FONT[57] = (7265535534UL);
            LCD_FONT[58] = (207624384UL);
            LCD_FONT[59] = (2287999168UL);
            LCD_FONT[60] = (8726284424UL);
            LCD_FONT[61] = (32537600UL);
            LCD_FONT[62] = (2290622594UL);
            LCD_FONT[63] = (4299440686UL);
            LCD_FONT[64] = (15759786542UL);
            
            LCD_FONT[65] = (18857117230UL);
            LCD_FONT[66] = (16694887983UL);
            LCD_FONT[67] = (15603893806UL);
            LCD_FONT[68] = (7836583207UL);
            LCD_FONT[69] = (33321092159UL);
            LCD_FONT[70] = (1108837439UL);
            LCD_FONT[71] = (32801457710UL);
            LCD_FONT[72] = (18842895921UL);
            LCD_FONT[73] = (15170932878UL);
            LCD_FONT[74] = (6753100060UL);
            LCD_FONT[75] = (18560947505UL);
            LCD_FONT[76] = (33320633377UL);
            LCD_FONT[77] = (18842441585UL);
            LCD_FONT[78] = (18850958897UL);
            LCD_FONT[79] = (15621211694UL);
            LCD_FONT[80] = (1108854319UL);
            LCD_FONT[81] = (23946905134UL);
            LCD_FONT[82] = (18561353263UL);
            LCD_FONT[83] = (16660235326UL);
            LCD_FONT[84] = (4433514655UL);
            LCD_FONT[85] = (15621211697UL);
            LCD_FONT[86] = (4648912433UL);
            LCD_FONT[87] = (11464787505UL);
            LCD_FONT[88] = (18834663985UL);
            LCD_FONT[89] = (4433724977UL);
            LCD_FONT[90] = (33321787935UL);
            LCD_FONT[91] = (15101659214UL);
            LCD_FONT[92] = (4461854033UL);
            LCD_FONT[93] = (15309480206UL);
            LCD_FONT[94] = (17732UL);
            LCD_FONT[95] = (33285996544UL);
            LCD_FONT[96] = (8322UL);
            LCD_FONT[97] = (32814675968UL);
            LCD_FONT[98] = (16694871073UL);
            LCD_FONT[99] = (15603906560UL);
            LCD_FONT[100] = (32801348112UL);
            LCD_FONT[101] = (15099017216UL);
            LCD_FONT[102] = (2216921676UL);
            LCD_FONT[103] = (15601289152UL);
            LCD_FONT[104] = (18842498081UL);
            LCD_FONT[105] = (15170934788UL);
            LCD_FONT[106] = (6753103880UL);
            LCD_FONT[107] = (9834767393UL);
            LCD_FONT[108] = (15170932870UL);
            LCD_FONT[109] = (18846755840UL);
            LCD_FONT[110] = (18842498048UL);
            LCD_FONT[111] = (15621208064UL);
            LCD_FONT[112] = (1123597312UL);
            LCD_FONT[113] = (17749039104UL);
            LCD_FONT[114] = (1108980736UL);
            LCD_FONT[115] = (16657725440UL);
            LCD_FONT[116] = (13491051586UL);
            LCD_FONT[117] = (24479581184UL);
            LCD_FONT[118] = (4648911872UL);
            LCD_FONT[119] = (11464655872UL);
            LCD_FONT[120] = (18593694720UL);
            LCD_FONT[121] = (15601288192UL);
            LCD_FONT[122] = (33357593600UL);
            LCD_FONT[123] = (8728416392UL);
            LCD_FONT[124] = (4433514628UL);
            LCD_FONT[125] = (2286162050UL);
            LCD_FONT[126] = (143630464UL);
            LCD_FONT[127] = (137332864UL);
            
            // Codes 128 through 159 are all zero, so they display as blank cells.
            LCD_FONT[128] = (0x000000000UL);
            LCD_FONT[129] = (0x000000000UL);
            LCD_FONT[130] = (0x000000000UL);
            LCD_FONT[131] = (0x000000000UL);
            LCD_FONT[132] = (0x000000000UL);
            LCD_FONT[133] = (0x000000000UL);
            LCD_FONT[134] = (0x000000000UL);
            LCD_FONT[135] = (0x000000000UL);
            LCD_FONT[136] = (0x000000000UL);
            LCD_FONT[137] = (0x000000000UL);
            LCD_FONT[138] = (0x000000000UL);
            LCD_FONT[139] = (0x000000000UL);
            LCD_FONT[140] = (0x000000000UL);
            LCD_FONT[141] = (0x000000000UL);
            LCD_FONT[142] = (0x000000000UL);
            LCD_FONT[143] = (0x000000000UL);
            LCD_FONT[144] = (0x000000000UL);
            LCD_FONT[145] = (0x000000000UL);
            LCD_FONT[146] = (0x000000000UL);
            LCD_FONT[147] = (0x000000000UL);
            LCD_FONT[148] = (0x000000000UL);
            LCD_FONT[149] = (0x000000000UL);
            LCD_FONT[150] = (0x000000000UL);
            LCD_FONT[151] = (0x000000000UL);
            LCD_FONT[152] = (0x000000000UL);
            LCD_FONT[153] = (0x000000000UL);
            LCD_FONT[154] = (0x000000000UL);
            LCD_FONT[155] = (0x000000000UL);
            LCD_FONT[156] = (0x000000000UL);
            LCD_FONT[157] = (0x000000000UL);
            LCD_FONT[158] = (0x000000000UL);
            LCD_FONT[159] = (0x000000000UL);
            
            // Code 160 is blank. Codes 161 through 194 hold further nonzero patterns.
            LCD_FONT[160] = (0x000000000UL);
            LCD_FONT[161] = (7691304960UL);
            LCD_FONT[162] = (135324UL);
            LCD_FONT[163] = (7654735872UL);
            LCD_FONT[164] = (4363124736UL);
            LCD_FONT[165] = (6488064UL);
            LCD_FONT[166] = (4581213152UL);
            LCD_FONT[167] = (2294840320UL);
            LCD_FONT[168] = (4469170176UL);
            LCD_FONT[169] = (13440618496UL);
            LCD_FONT[170] = (33425424384UL);
            LCD_FONT[171] = (10012827648UL);
            LCD_FONT[172] = (2502920192UL);
            LCD_FONT[173] = (33563279360UL);
            LCD_FONT[174] = (16390568960UL);
            LCD_FONT[175] = (13444481024UL);
            LCD_FONT[176] = (1015808UL);
            LCD_FONT[177] = (2286309919UL);
            LCD_FONT[178] = (4434628880UL);
            LCD_FONT[179] = (4580755428UL);
            LCD_FONT[180] = (33424544736UL);
            LCD_FONT[181] = (8902812648UL);
            LCD_FONT[182] = (10287139810UL);
            LCD_FONT[183] = (183UL);
            LCD_FONT[184] = (6728240064UL);
            LCD_FONT[185] = (4572063682UL);
            LCD_FONT[186] = (33840186336UL);
            LCD_FONT[187] = (2290428906UL);
            LCD_FONT[188] = (7802044512UL);
            LCD_FONT[189] = (18593629152UL);
            LCD_FONT[190] = (30134324194UL);
            LCD_FONT[191] = (6728271392UL);
            LCD_FONT[192] = (17650090432UL);
            LCD_FONT[193] = (18237917312UL);
            LCD_FONT[194] = (1413825024UL);
            // From code 195 to 255, each entry stores a value equal to its own index.
            LCD_FONT[195] = (195UL);
            LCD_FONT[196] = (196UL);
            LCD_FONT[197] = (197UL);
            LCD_FONT[198] = (198UL);
            LCD_FONT[199] = (199UL);
            LCD_FONT[200] = (200UL);
            LCD_FONT[201] = (201UL);
            LCD_FONT[202] = (202UL);
            LCD_FONT[203] = (203UL);
            LCD_FONT[204] = (204UL);
            LCD_FONT[205] = (205UL);
            LCD_FONT[206] = (206UL);
            LCD_FONT[207] = (207UL);
            LCD_FONT[208] = (208UL);
            LCD_FONT[209] = (209UL);
            LCD_FONT[210] = (210UL);
            LCD_FONT[211] = (211UL);
            LCD_FONT[212] = (212UL);
            LCD_FONT[213] = (213UL);
            LCD_FONT[214] = (214UL);
            LCD_FONT[215] = (215UL);
            LCD_FONT[216] = (216UL);
            LCD_FONT[217] = (217UL);
            LCD_FONT[218] = (218UL);
            LCD_FONT[219] = (219UL);
            LCD_FONT[220] = (220UL);
            LCD_FONT[221] = (221UL);
            LCD_FONT[222] = (222UL);
            LCD_FONT[223] = (223UL);
            LCD_FONT[224] = (224UL);
            LCD_FONT[225] = (225UL);
            LCD_FONT[226] = (226UL);
            LCD_FONT[227] = (227UL);
            LCD_FONT[228] = (228UL);
            LCD_FONT[229] = (229UL);
            LCD_FONT[230] = (230UL);
            LCD_FONT[231] = (231UL);
            LCD_FONT[232] = (232UL);
            LCD_FONT[233] = (233UL);
            LCD_FONT[234] = (234UL);
            LCD_FONT[235] = (235UL);
            LCD_FONT[236] = (236UL);
            LCD_FONT[237] = (237UL);
            LCD_FONT[238] = (238UL);
            LCD_FONT[239] = (239UL);
            LCD_FONT[240] = (240UL);
            LCD_FONT[241] = (241UL);
            LCD_FONT[242] = (242UL);
            LCD_FONT[243] = (243UL);
            LCD_FONT[244] = (244UL);
            LCD_FONT[245] = (245UL);
            LCD_FONT[246] = (246UL);
            LCD_FONT[247] = (247UL);
            LCD_FONT[248] = (248UL);
            LCD_FONT[249] = (249UL);
            LCD_FONT[250] = (250UL);
            LCD_FONT[251] = (251UL);
            LCD_FONT[252] = (252UL);
            LCD_FONT[253] = (253UL);
            LCD_FONT[254] = (254UL);
            LCD_FONT[255] = (255UL);
            
        }

        
    }
}
