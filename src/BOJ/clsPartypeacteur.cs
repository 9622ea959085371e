/*
 * Holds one acteur type under an NA_CODENATURE, with a label, an entry date and a TA_ACTIF string.
 */
using System;

namespace Galdator.BOJ
{
    public class clsPartypeacteur
    {
        public string TA_TYPEACTEUR { get; set; }
        public string NA_CODENATURE { get; set; }
        public string TA_LIBELLETYPEACTEUR { get; set; }
        public DateTime TA_DATESAISIE { get; set; }
        public string TA_ACTIF { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
