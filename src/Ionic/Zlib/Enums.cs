/*
 * Zlib options for stream direction, compression strategy, and how far a write flushes.
 */
namespace Ionic.Zlib
{
	public enum CompressionMode
	{
		Compress,
		Decompress,
	}

	public enum CompressionStrategy
	{
		Default,
		Filtered,
		HuffmanOnly,
	}

	public enum FlushType
	{
		None,
		Partial,
		Sync,
		Full,
		Finish
	}
}
