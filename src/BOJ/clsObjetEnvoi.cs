/*
 * Carries request parameters: OE_D, OE_X, an OE_PARAM string array, TYPEOPERATION and a date range
 * held as strings.
 */
namespace Galdator.BOJ
{
    public class clsObjetEnvoi
    {
        public string OE_D { get; set; }
        public string OE_X { get; set; }
        public string[] OE_PARAM { get; set; }
        public string TYPEOPERATION { get; set; }
        public string DATEDEBUT { get; set; }
        public string DATEFIN { get; set; }
    }
}
