namespace Com.Google.Android.Gms.Games.Stats
{
	/// <java-name>
	/// com/google/android/gms/games/stats/Stats$LoadPlayerStatsResult
	/// </java-name>
	public interface Stats_LoadPlayerStatsResult : global::Com.Google.Android.Gms.Common.Api.Result
	{

		/// <summary>
		/// <para>Gets the player stats from the result.</para>
		/// </summary>
		/// <returns>
		/// <para>The player stats.</para>
		/// </returns>
		/// <java-name>
		/// getPlayerStats
		/// </java-name>
		PlayerStats getPlayerStats ();

	}
}
