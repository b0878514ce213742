/*
 * Allocates zero-filled byte arrays after Guard.CheckTrue checks that the size is positive.
 */
namespace Enterprise.Common.Helpers
{
	public static class ByteBuffer
	{
		public static byte[] CreateBuffer(int size)
		{
			Guard.CheckTrue(size > 0, "Buffer size must be positive.");
			return new byte[size];
		}
	}
}
