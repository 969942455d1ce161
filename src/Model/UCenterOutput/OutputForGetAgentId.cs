/*
 * Agent lookup result with a numeric AgentId and a registration link.
 */
namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForGetAgentId : OutputBase
    {
        public int AgentId { set; get; }

        public string RegLink { set; get; }
    }
}
