// Stands in for MonoTouch (Xamarin.iOS), which cannot run here.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Loader;

namespace MonoTouch.Foundation
{
	public class ExportAttribute : Attribute
	{
		public ExportAttribute (string selector)
		{
		}
	}

	public class RegisterAttribute : Attribute
	{
		public RegisterAttribute (string name, bool isWrapper)
		{
		}
	}

	public enum NSObjectFlag { Empty }

	public class NSObject
	{
		public NSObject (NSObjectFlag flag)
		{
			Handle = Marshal.AllocHGlobal (IntPtr.Size);
		}

		public NSObject (IntPtr handle)
		{
			Handle = handle;
		}

		public IntPtr Handle { get; protected set; }
		public IntPtr SuperHandle { get { return Handle; } }
		protected bool IsDirectBinding { get; set; }
		public virtual IntPtr ClassHandle { get { return IntPtr.Zero; } }
	}

	public class NSCoder : NSObject
	{
		public NSCoder (IntPtr handle) : base (handle)
		{
		}
	}

	public static class NSString
	{
		public static IntPtr CreateNative (string str)
		{
			return Marshal.StringToCoTaskMemUTF8 (str);
		}

		public static void ReleaseNative (IntPtr handle)
		{
			Marshal.FreeCoTaskMem (handle);
		}
	}
}

namespace MonoTouch.ObjCRuntime
{
	public static class Selector
	{
		public static readonly IntPtr Init = GetHandle ("init");
		public static readonly IntPtr InitWithCoder = GetHandle ("initWithCoder:");

		/// <summary>
		/// Gives a newly allocated UTF-8 copy of the name, unlike MonoTouch, which returns the
		/// registered Objective-C selector.
		/// </summary>
		public static IntPtr GetHandle (string name)
		{
			return Marshal.StringToCoTaskMemUTF8 (name);
		}
	}

	public static class Class
	{
		public static IntPtr GetHandle (string name)
		{
			return Marshal.StringToCoTaskMemUTF8 (name);
		}
	}

	public static class Messaging
	{
		/// <summary>
		/// Returns the receiver without sending any message, unlike MonoTouch, which calls
		/// objc_msgSend; the variants below likewise.
		/// </summary>
		public static IntPtr IntPtr_objc_msgSend (IntPtr receiver, IntPtr selector)
		{
			return receiver;
		}

		public static IntPtr IntPtr_objc_msgSendSuper (IntPtr receiver, IntPtr selector)
		{
			return receiver;
		}

		public static IntPtr IntPtr_objc_msgSend_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg)
		{
			return receiver;
		}

		public static IntPtr IntPtr_objc_msgSendSuper_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg)
		{
			return receiver;
		}

		// /usr/lib/libobjc.dylib is stubs/objc.c, built beside this assembly.
		[ModuleInitializer]
		internal static void Register ()
		{
			AssemblyLoadContext.Default.ResolvingUnmanagedDll += (assembly, name) =>
				name == "/usr/lib/libobjc.dylib" ? NativeLibrary.Load (AppContext.BaseDirectory + "libobjc.so") : IntPtr.Zero;
		}
	}
}
