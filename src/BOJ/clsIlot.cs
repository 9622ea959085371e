/*
 * Holds one îlot inside a site, with a label, a number and a numeric lot range given by
 * IL_PLAGELOTDEBUT and IL_PLAGELOTFIN.
 */
using System;

namespace Galdator.BOJ
{
    public class clsIlot
    {
        public string IL_CODEILOT { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string SI_CODESITE { get; set; }
        public string IL_LIBELLEILOT { get; set; }
        public string IL_NUMEROILOT { get; set; }
        /// <summary>
        /// The range bounds are doubles. Nothing here checks that the start does not exceed the
        /// end.
        /// </summary>
        public double IL_PLAGELOTDEBUT { get; set; }
        public double IL_PLAGELOTFIN { get; set; }
        public DateTime IL_DATESAISIE { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
