/*
 * Holds one acteur record as auto-properties with no logic: string codes such as AN_CODEANTENNE,
 * CO_CODECOMPTE, AG_CODEAGENT and TA_TYPEACTEUR, contact fields, two DateTime values, and the CU_
 * login fields. Galdator.DTO.clsActeur carries the same kind of data, but all of it as strings.
 */
using System;

namespace Galdator.BOJ
{
    public class clsActeur
    {
        public string AC_CODEACTEUR { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string CO_CODECOMPTE { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string TA_TYPEACTEUR { get; set; }
        public string AC_NOMACTEUR { get; set; }
        public string AC_CONTACT { get; set; }
        public string AC_EMAIL { get; set; }
        /// <summary>
        /// An unset DateTime holds DateTime.MinValue, not null, so an absent AC_DATECLOTURE cannot
        /// be told apart from that value.
        /// </summary>
        public DateTime AC_DATESAISIE { get; set; }
        public DateTime AC_DATECLOTURE { get; set; }
        public string AC_ADRESSEGEOGRAPHIQUEACTEUR { get; set; }
        public string CU_CODECOMPTEUTILISATEUR { get; set; }
        public string TU_CODETYPECOMPTEUTILISATEUR { get; set; }
        public string CU_LOGIN { get; set; }
        public string CU_PWD { get; set; }
        public string PO_CODEPROFIL { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
