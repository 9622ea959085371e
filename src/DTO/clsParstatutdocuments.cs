/*
 * Holds one ST_ row: the document status code and its label, beside clsObjetEnvoi and clsResultat.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsParstatutdocuments
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string ST_CODESTATUTDOCUMENT { get; set; }
        public string ST_LIBELLESTATUTDOCUMENT { get; set; }
    }
}
