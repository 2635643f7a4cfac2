/*
 * Holds one string per region code, each bound to the JSON key of the same name; keys missing from
 * the JSON leave the property null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Pelmeto.Mitemex.BL.SO
{
    public class SettingSO
    {


        public SettingSO()
        {

        }

        public string BE_NL { get; set; }

        public string BE_FR { get; set; }

        public string ES_ES { get; set; }

        public string FR_FR { get; set; }

        public string CH_DE { get; set; }

        public string NL_NL { get; set; }

        public string LU_FR { get; set; }

        public string LU_EN { get; set; }
    }
}
