namespace RENNETRA.Utilities
{
	public static class StringUtils2
	{
		/// <summary>
		/// The encoded string table's texts are not decoded here; the text is returned as stored.
		/// </summary>
		public static string RMedium(string text)
		{
			return text;
		}
	}
}
