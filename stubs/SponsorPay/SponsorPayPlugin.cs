// Stand-in for the SponsorPay Unity plugin: its namespace and the plugin type the scripts declare fields of (never used).
namespace SponsorPay
{
	public class SponsorPayPlugin
	{
	}
}
