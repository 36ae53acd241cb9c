// Stand-in for the Java types the app uses: Java.Lang.Object (the base of Android's objects), Java.Util.UUID and Java.IO's file errors.
using System;
using System.Buffers.Binary;
using System.Security.Cryptography;

namespace Java.Lang
{
	public class Object : IDisposable
	{
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Holds no Java peer: this does nothing here, while Xamarin.Android's Java.Lang.Object
		/// releases the JNI reference to its Java instance.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
		}
	}
}

namespace Java.Util
{
	// java.util.UUID: two 64-bit halves, written as 8-4-4-4-12 hex digits.
	public sealed class UUID : Java.Lang.Object
	{
		public UUID(long mostSigBits, long leastSigBits)
		{
			MostSignificantBits = mostSigBits;
			LeastSignificantBits = leastSigBits;
		}

		public long MostSignificantBits { get; }
		public long LeastSignificantBits { get; }

		// A random (version 4) UUID.
		public static UUID RandomUUID()
		{
			var bytes = RandomNumberGenerator.GetBytes(16);
			bytes[6] = (byte)((bytes[6] & 0x0f) | 0x40);
			bytes[8] = (byte)((bytes[8] & 0x3f) | 0x80);
			return new UUID(BinaryPrimitives.ReadInt64BigEndian(bytes), BinaryPrimitives.ReadInt64BigEndian(bytes.AsSpan(8)));
		}

		public static UUID FromString(string name)
		{
			var parts = name.Trim().Split('-');
			if (parts.Length != 5)
				throw new ArgumentException("Invalid UUID string: " + name);
			var p = Array.ConvertAll(parts, x => Convert.ToInt64(x, 16));
			return new UUID(((p[0] & 0xffffffffL) << 32) | ((p[1] & 0xffffL) << 16) | (p[2] & 0xffffL), ((p[3] & 0xffffL) << 48) | (p[4] & 0xffffffffffffL));
		}

		public override string ToString()
		{
			var hex = MostSignificantBits.ToString("x16") + LeastSignificantBits.ToString("x16");
			return $"{hex.Substring(0, 8)}-{hex.Substring(8, 4)}-{hex.Substring(12, 4)}-{hex.Substring(16, 4)}-{hex.Substring(20)}";
		}
	}
}

namespace Java.IO
{
	public class FileNotFoundException : System.IO.IOException
	{
		public FileNotFoundException(string message) : base(message)
		{
		}
	}
}
