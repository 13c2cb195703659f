namespace Ionic.Zlib
{
	internal enum BlockState
	{
		NeedMore,      // block not completed, need more input or more output
		BlockDone,     // block flush performed
		FinishStarted, // finish started, need only more output at next deflate
		FinishDone     // finish done, accept no more input or output
	}

	internal enum DeflateFlavor
	{
		Store,
		Fast,
		Slow
	}

	internal enum ZlibStreamFlavor
	{
		ZLIB = 1950,
		DEFLATE = 1951,
		GZIP = 1952
	}
}
