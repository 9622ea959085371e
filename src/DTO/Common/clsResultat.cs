/*
 * Holds a result as three strings: a code, a result and a message.
 */
namespace Galdator.DTO.Common
{
    public class clsResultat
    {
        public string SL_CODEMESSAGE { get; set; }
        public string SL_RESULTAT { get; set; }
        public string SL_MESSAGE { get; set; }
    }
}
