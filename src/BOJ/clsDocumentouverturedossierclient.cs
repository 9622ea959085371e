/*
 * Holds one document line under a DP_CODEDOCUMMENTPRINCIPAL, with OP_CODEDOCUMENT, the entering
 * agent, a DateTime and DO_URLDOCUMENT.
 */
using System;

namespace Galdator.BOJ
{
    public class clsDocumentouverturedossierclient
    {
        public string DP_CODEDOCUMMENTPRINCIPAL { get; set; }
        public string OP_CODEDOCUMENT { get; set; }
        public string AG_CODEAGENT { get; set; }
        public DateTime DO_DATESAISIE { get; set; }
        public string DO_URLDOCUMENT { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
