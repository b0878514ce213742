/*
 * Stream helpers for copying, reading fixed-size blocks, and converting between streams, strings
 * and byte arrays. Copying goes through StoppableCarryAll, which reads from the source's current
 * position and checks a stop predicate before writing each chunk. Readers and writers leave the
 * stream open by default.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using Enterprise.Common.Helpers;

namespace Enterprise.Common
{
	[NullIsOkForMembers]
	public static class StreamExtensions
	{
		public static void CarryAll(this Stream source, Stream destination, int bufferSize = 1024 * 4)
		{
			// Passes Functions.GetFalse as the stop predicate; a false result from the copy makes
			// the guard throw ContractViolationException.
			Guard.CheckTrue<ContractViolationException>(source.StoppableCarryAll(destination, Functions.GetFalse, bufferSize), () => new ContractViolationException("StoppableCarryAll() behaved unexpectedly"));
		}

		public static void CarryAll(this byte[] source, Stream destination, int bufferSize = 1024 * 4)
		{
			new MemoryStream(source).CarryAll(destination, bufferSize);
		}

		public static byte[] ReadBlock(this Stream source, int count)
		{
			var buffer = new byte[count];
			int dataPortion;
			int bytesRead = 0;
			// Read may return fewer bytes than asked, so the loop keeps filling the remaining tail
			// until count is reached or Read returns 0. For example, a count of 10 might arrive as
			// 4 bytes and then 6.
			while (bytesRead != count && (dataPortion = source.Read(buffer, bytesRead, count - bytesRead)) > 0)
			{
				bytesRead += dataPortion;
			}
			// A stream that ends early fails this guard. A count of 0 skips the loop and returns
			// an empty array.
			Guard.CheckTrue(bytesRead == count, string.Format("Stream does not contain {0} bytes of data.", count));
			return buffer;
		}

		public static bool StoppableCarryAll(this Stream source, Stream destination, Func<long, bool> shouldStopForProgress, int bufferSize = 1024 * 4)
		{
			byte[] buffer = ByteBuffer.CreateBuffer(bufferSize);
			int bytesRead;
			long bytesCount = 0;
			while ((bytesRead = source.Read(buffer, 0, buffer.Length)) > 0)
			{
				bytesCount += bytesRead;
				// The running total includes the chunk just read, so stopping leaves that chunk
				// unwritten and skips the flush. With full 4096-byte reads, a stop at 8192 has
				// written only 4096 bytes.
				if (shouldStopForProgress(bytesCount))
				{
					return false;
				}
				destination.Write(buffer, 0, bytesRead);
			}
			destination.Flush();
			return true;
		}

		public static void SetStreamToProcessingSuitableState(this Stream stream)
		{
			if (stream.CanSeek)
			{
				stream.Seek(0, SeekOrigin.Begin);
			}
		}

		public static string ConvertToString(this Stream stream, Encoding streamEncoding, bool doLeaveStreamOpen = true)
		{
			using (var streamReader = stream.CreateStreamReader(streamEncoding, doLeaveStreamOpen))
			{
				return streamReader.ReadToEnd();
			}
		}

		public static Stream ConvertToStream(this string contents, [NullIsOk] Encoding stringEncoding = null)
		{
			// Encoding.GetBytes writes no byte order mark, and the new stream starts at position
			// 0.
			return new MemoryStream((stringEncoding ?? Encoding.UTF8).GetBytes(contents));
		}

		public static byte[] ConvertToArray(this Stream stream)
		{
			using (var memoryStream = new MemoryStream())
			{
				// Copies from the current position without rewinding; a seekable stream can be
				// rewound first with SetStreamToProcessingSuitableState.
				stream.CarryAll(memoryStream);
				return memoryStream.ToArray();
			}
		}

		public static StreamReader CreateStreamReader(this Stream stream, Encoding encoding, bool doLeaveStreamOpen = true)
		{
			return new StreamReader(
				stream,
				encoding,
				detectEncodingFromByteOrderMarks: false,
				bufferSize: 1024,
				leaveOpen: doLeaveStreamOpen);
		}

		public static StreamWriter CreateStreamWriter(this Stream stream, bool doLeaveStreamOpen = true)
		{
			return stream.CreateStreamWriter(Utf8NoBomEncoding, doLeaveStreamOpen);
		}

		public static StreamWriter CreateStreamWriter(this Stream stream, Encoding encoding, bool doLeaveStreamOpen = true)
		{
			return new StreamWriter(stream, encoding, bufferSize: 1024, leaveOpen: doLeaveStreamOpen);
		}

		private static readonly Encoding Utf8NoBomEncoding = new UTF8Encoding(false, throwOnInvalidBytes: true);
	}
}
