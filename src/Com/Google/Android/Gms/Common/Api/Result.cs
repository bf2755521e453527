namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// <para>The result object returned from running an operation synchronously or returned to a <code>ResultCallback</code>.</para>
	/// </summary>
	/// <java-name>
	/// com/google/android/gms/common/api/Result
	/// </java-name>
	public interface Result
	{

		/// <summary>
		/// <para>Retrieves the <code>Status</code> object describing the success or failure of the corresponding operation.</para>
		/// </summary>
		/// <returns>
		/// <para>a <code>Status</code> instance.</para>
		/// </returns>
		/// <java-name>
		/// getStatus
		/// </java-name>
		Status getStatus ();

	}
}
