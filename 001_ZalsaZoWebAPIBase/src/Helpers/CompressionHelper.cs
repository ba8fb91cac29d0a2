/*
 * Compresses and decompresses byte arrays with raw Deflate streams in memory, returning null for
 * null input.
 */
using System.Web.Http.Filters;
using Sage.Base.WebAPI.Security;
using ZalsaZo.API.Employee;
using ZalsaZo.WebAPI.Base.Filters;
using VIP.Base.BaseBO.Workflow;
using VIP.Base.BaseCsla;
using VIP.Base.BaseCsla.Authentication;
using VIP.Base.Si.Base;
using ZalsaZo.API.Security;
using static ZalsaZo.WebAPI.Base.Filters.PerformanceContractSecurityFilter;
using static ZalsaZo.WebAPI.Base.Filters.TrainingSecurityFilter;
using System.IO.Compression;
using System.IO;
using System;

namespace ZalsaZo.WebAPI.Base.Helpers
{
	public class CompressionHelper
	{
		public static byte[] DeflateByte(byte[] str)
		{
			if (str == null)
				return null;

			using (var output = new MemoryStream())
			{
				using (var gzip = new DeflateStream(output, CompressionMode.Compress))
				{
					gzip.Write(str, 0, str.Length);
				}
				// ToArray is read after the inner using ends, so the compressor has flushed its
				// final block; MemoryStream.ToArray still works on a closed stream.
				return output.ToArray();
			}
		}
		public static byte[] UnDeflateByte(byte[] str)
		{
			if (str == null)
				return null;

			using (var output = new MemoryStream())
			{
				// The input must be raw Deflate data such as DeflateByte produces; the whole
				// result is held in memory.
				using (var gzip = new DeflateStream(new MemoryStream(str),
					CompressionMode.Decompress))
				{
					gzip.CopyTo(output);
					gzip.Close();
					output.Position = 0;
				}
				return output.ToArray();
			}
		}
	}
}
