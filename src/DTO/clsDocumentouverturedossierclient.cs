/*
 * Carries a document line as strings, adding the OP_ label, the copy count and COCHER on top of
 * the BOJ class.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsDocumentouverturedossierclient
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string DP_CODEDOCUMMENTPRINCIPAL { get; set; }
        public string OP_CODEDOCUMENT { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string DO_DATESAISIE { get; set; }
        public string DO_URLDOCUMENT { get; set; }
        public string OP_LIBELLEDOCUMENT { get; set; }
        public string OP_NOMBRECOPIE { get; set; }
        /// <summary>
        /// COCHER is a plain string and has no meaning set by this type.
        /// </summary>
        public string COCHER { get; set; }
    }
}
