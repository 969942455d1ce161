/*
 * Holds one software attribute as a key/value pair of strings.
 */
namespace PrinoVio.APISdk.Model.UCenterOutput.ChildNode
{
    public class SoftBaseAttribute
    {
        public string dKey
        {
            set;
            get;
        }
        public string dValue
        {
            set;
            get;
        }
    }
}
