namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// <para>A callback for a <code>PendingResult</code>.</para>
	/// </summary>
	/// <java-name>
	/// com/google/android/gms/common/api/ResultCallback
	/// </java-name>
	public interface ResultCallback<R> where R : Result
	{

		/// <summary>
		/// <para>Called when the <code>PendingResult</code> is completed.</para>
		/// </summary>
		/// <java-name>
		/// onResult
		/// </java-name>
		void onResult (R arg_Result_1);

	}
}
