/*
 * Tests the binding against the stub runtime: construction yields non-zero handles and subclasses
 * bind indirectly, the ping forwards class, selector and arguments to the native library, and null
 * strings throw ArgumentNullException naming the parameter.
 */
using System;
using System.Runtime.InteropServices;
using GoogleConversionTracking;
using Xunit;

public class GoogleConversionPingTests
{
	/// <summary>
	/// The stub module initializer resolves this library to libobjc.so.
	/// </summary>
	[DllImport ("/usr/lib/libobjc.dylib")]
	static extern IntPtr last_ping ();

	class Subclass : GoogleConversionPing
	{
		public bool Direct { get { return IsDirectBinding; } }
	}

	[Fact]
	public void BindsToNativeObject ()
	{
		var ping = new GoogleConversionPing ();
		var sub = new Subclass ();
		Assert.NotEqual (IntPtr.Zero, ping.Handle);
		Assert.NotEqual (IntPtr.Zero, sub.Handle);
		Assert.False (sub.Direct);
		Assert.Equal (ping.Handle, new GoogleConversionPing (ping.Handle).Handle);
		// Readable as text only because the stub Class.GetHandle returns a UTF-8 copy of the name.
		Assert.Equal ("GoogleConversionPing", Marshal.PtrToStringUTF8 (ping.ClassHandle));
	}

	[Fact]
	public void PingReachesNativeClass ()
	{
		GoogleConversionPing.PingWithConversionId ("AW-123", "purchase", "9.99", true, false);
		// True and false are recorded as 1 and 0.
		Assert.Equal ("GoogleConversionPing pingWithConversionId:label:value:isRepeatable:idfaOnly: AW-123 purchase 9.99 1 0", Marshal.PtrToStringUTF8 (last_ping ()));
	}

	[Theory]
	[InlineData (null, "l", "v", "conversionId")]
	[InlineData ("c", null, "v", "label")]
	[InlineData ("c", "l", null, "value")]
	public void NullArgumentThrows (string conversionId, string label, string value, string name)
	{
		Assert.Equal (name, Assert.Throws<ArgumentNullException> (() => GoogleConversionPing.PingWithConversionId (conversionId, label, value, true, true)).ParamName);
	}
}
