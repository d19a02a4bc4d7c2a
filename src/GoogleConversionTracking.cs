/*
 * Binds a native Objective-C class so managed code can call its class-level ping method. Messaging
 * declares two entry points into the Objective-C runtime that take three pointers and two
 * booleans, and caches the assembly that holds it. The GoogleConversionPing constructors compare
 * their runtime type's assembly with that cached one to choose between sending the init message
 * directly or through the superclass. The static ping turns its three strings into native strings,
 * sends them to the class handle, then releases them.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using MonoTouch.Foundation;
using MonoTouch.ObjCRuntime;

namespace ApiDefinition
{
	public class Messaging
	{
		const string LIBOBJC_DYLIB = "/usr/lib/libobjc.dylib";
		/// <summary>
		/// EntryPoint maps this managed name to objc_msgSend, so the declared parameter list sets
		/// how arguments are marshalled: receiver, selector, three pointers, then two booleans.
		/// </summary>
		[DllImport(LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public static extern void void_objc_msgSend_IntPtr_IntPtr_IntPtr_bool_bool(IntPtr receiver, IntPtr selector, IntPtr arg1, IntPtr arg2, IntPtr arg3, bool arg4, bool arg5);
		[DllImport(LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public static extern void void_objc_msgSendSuper_IntPtr_IntPtr_IntPtr_bool_bool(IntPtr receiver, IntPtr selector, IntPtr arg1, IntPtr arg2, IntPtr arg3, bool arg4, bool arg5);

		// Compute the "this" assembly only once, as .Assembly has a very high usage count.
		internal static System.Reflection.Assembly this_assembly = typeof (Messaging).Assembly;
	}
}
namespace GoogleConversionTracking
{
	[Register("GoogleConversionPing", true)]
	public class GoogleConversionPing : NSObject
	{
		[Export ("init")]
		[EditorBrowsable (EditorBrowsableState.Advanced)]	// hide the default constructor - but keep it
		public GoogleConversionPing () : base (NSObjectFlag.Empty)
		{
			// A subclass declared in another assembly fails this test, so init is sent through
			// objc_msgSendSuper on SuperHandle instead of straight to Handle.
			IsDirectBinding = this.GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				Handle = global::MonoTouch.ObjCRuntime.Messaging.IntPtr_objc_msgSend (this.Handle, Selector.Init);
			} else {
				Handle = global::MonoTouch.ObjCRuntime.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.Init);
			}
		}

		[Export ("initWithCoder:")]
		[EditorBrowsable (EditorBrowsableState.Advanced)]	// hide the coder constructor
		public GoogleConversionPing (NSCoder coder) : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = this.GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				// coder.Handle is read without a null check, so a null coder throws before any
				// message is sent.
				Handle = global::MonoTouch.ObjCRuntime.Messaging.IntPtr_objc_msgSend_IntPtr (this.Handle, Selector.InitWithCoder, coder.Handle);
			} else {
				Handle = global::MonoTouch.ObjCRuntime.Messaging.IntPtr_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.InitWithCoder, coder.Handle);
			}
		}

		/// <summary>
		/// The selector and class handles are looked up once, when the type initialises, and are
		/// reused by every call.
		/// </summary>
		static readonly IntPtr selPingWithConversionIdLabelValueIsRepeatableIdfaOnly_ = Selector.GetHandle ("pingWithConversionId:label:value:isRepeatable:idfaOnly:");
		static readonly IntPtr class_ptr = Class.GetHandle ("GoogleConversionPing");

		[EditorBrowsable (EditorBrowsableState.Advanced)]	// hide the handle constructor
		public GoogleConversionPing (IntPtr handle) : base (handle)
		{
		}

		[EditorBrowsable (EditorBrowsableState.Advanced)]	// hide the NSObjectFlag constructor
		public GoogleConversionPing (NSObjectFlag t) : base (t)
		{
		}

		/// <summary>
		/// Returning the cached handle ties this managed type to the native class looked up by that
		/// name.
		/// </summary>
		public override IntPtr ClassHandle {
			get { return class_ptr; }
		}

		[Export ("pingWithConversionId:label:value:isRepeatable:idfaOnly:")]
		public static void PingWithConversionId (string conversionId, string label, string value, bool isRepeatable, bool idfaOnly)
		{
			// Nulls are rejected before any native string is created, so throwing here leaves
			// nothing to release.
			if (conversionId == null)
				throw new ArgumentNullException ("conversionId");
			if (label == null)
				throw new ArgumentNullException ("label");
			if (value == null)
				throw new ArgumentNullException ("value");
			IntPtr arg0 = NSString.CreateNative (conversionId);
			IntPtr arg1 = NSString.CreateNative (label);
			IntPtr arg2 = NSString.CreateNative (value);

			// Sending to class_ptr makes this a class-method call, so no instance is needed.
			global::ApiDefinition.Messaging.void_objc_msgSend_IntPtr_IntPtr_IntPtr_bool_bool (class_ptr, selPingWithConversionIdLabelValueIsRepeatableIdfaOnly_, arg0, arg1, arg2, isRepeatable, idfaOnly);
			// Each string made by CreateNative is released once the send returns.
			NSString.ReleaseNative (arg0);
			NSString.ReleaseNative (arg1);
			NSString.ReleaseNative (arg2);
		}
	}
}
