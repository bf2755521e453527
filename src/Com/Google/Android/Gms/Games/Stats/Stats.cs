namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// <para>This is an API for gaming related stats for a player.</para>
	/// </summary>
	/// <java-name>
	/// com/google/android/gms/games/stats/Stats
	/// </java-name>
	public interface Stats
	{

		/// <summary>
		/// <para>Loads a snapshot of the player's recent activity to help gauge their current engagement and identify if they are a new, casual, regular, or power player.</para>
		/// </summary>
		/// <java-name>
		/// loadPlayerStats
		/// </java-name>
		global::Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResult> loadPlayerStats (global::Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);

	}
}
