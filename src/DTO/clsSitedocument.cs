/*
 * Holds one link between SI_CODESITE and DO_CODEDOCUMENT, with the ST_ status code, the agent, the
 * entry date, a document name and an observation, all strings.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsSitedocument
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string SI_CODESITE { get; set; }
        public string DO_CODEDOCUMENT { get; set; }
        public string ST_CODESTATUTDOCUMENT { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string SD_DATESAISIE { get; set; }
        public string SD_NOMDOCUMENT { get; set; }
        public string SD_OBSERVATION { get; set; }
    }
}
