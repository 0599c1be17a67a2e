// Stand-in for the App42 cloud SDK's entry points (com.shephertz.app42.paas.sdk.csharp: ServiceAPI, App42CallBack).
namespace com.shephertz.app42.paas.sdk.csharp
{
	/// <summary>
	/// Receives the answer of an asynchronous call: the result, or the reason it could not be served.
	/// </summary>
	public interface App42CallBack
	{
		void OnSuccess(object response);
		void OnException(System.Exception ex);
	}

	/// <summary>
	/// Builds the services. The keys are not checked: the score board is kept here, not on a server.
	/// </summary>
	public class ServiceAPI
	{
		public ServiceAPI(string apiKey, string secretKey)
		{
		}

		public game.ScoreBoardService BuildScoreBoardService()
		{
			return new game.ScoreBoardService();
		}
	}
}
