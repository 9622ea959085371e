/*
 * Holds the principal record that clsDocumentouverturedossierclient lines share through
 * DP_CODEDOCUMMENTPRINCIPAL. It ties an antenne, an acteur, a lot and an agent together.
 */
using System;

namespace Galdator.BOJ
{
    public class clsDocumentouverturedossierclientprincipal
    {
        public string DP_CODEDOCUMMENTPRINCIPAL { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string AC_CODEACTEUR { get; set; }
        public string LT_CODELOT { get; set; }
        public string AG_CODEAGENT { get; set; }
        public DateTime DP_DATESAISIE { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
