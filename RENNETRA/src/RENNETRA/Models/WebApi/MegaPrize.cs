/*
 * Holds a prize amount and its unit as two public fields.
 */
namespace RENNETRA.Models.WebApi
{
	public class MegaPrize
    {
        public int prize;
        public string unit;
    }
}
