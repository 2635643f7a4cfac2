/*
 * One setting key with a text value for each country-language code, copied field by field from a
 * SettingSO at construction.
 */
using System;
using Pelmeto.Mitemex.BL.SO;
namespace Pelmeto.Mitemex.BL.VO
{
	public class SettingVO
	{
		public SettingVO(String key, SettingSO soObj)
		{
			this.Key = key;
			this.BE_NL = soObj.BE_NL;
            this.BE_FR = soObj.BE_FR;
			this.ES_ES = soObj.ES_ES;
			this.FR_FR = soObj.FR_FR;
			this.CH_DE = soObj.CH_DE;
			this.NL_NL = soObj.NL_NL;
			this.LU_FR = soObj.LU_FR;
			this.LU_EN = soObj.LU_EN;
		}

		public String Key { get; set; }

		public String BE_NL { get; set; }

        public String BE_FR { get; set; }

		public String ES_ES { get; set; }

		public String FR_FR { get; set; }

        public String CH_DE { get; set; }

		public String NL_NL { get; set; }

        public String LU_FR { get; set; }

		public String LU_EN { get; set; }

		/// <summary>
		/// Produces a multi-line dump: the key first, then each code and its value on a
		/// tab-indented line ending in a semicolon. The last line, LU_EN, has no semicolon.
		/// </summary>
		public override string ToString()
		{
			return $"Key: {Key}\n\tBE_NL: {BE_NL};\n\tBE_FR: {BE_FR};\n\tES_ES: {ES_ES};\n\tFR_FR: {FR_FR};\n\tCH_DE: {CH_DE};\n\tNL_NL: {NL_NL};\n\tLU_FR: {LU_FR};\n\tLU_EN: {LU_EN}";
		}
	}
}
