/*
 * Hands the caller each port that a native port-management library reports, as a PortInfo.
 * StartDiscovery registers a managed callback with the native library, and each notification runs
 * OnPortFound. OnPortFound copies the native record into NativePortInfo and picks a name, a
 * description and a numeric type from its Status value. Both the handler and the delegate are
 * static, so only one discovery session exists at a time, and calling StartDiscovery again
 * replaces the handler. StopDiscovery unregisters the callback and cancels the search.
 * CloseManager is a separate call that only closes the port manager.
 */
using System;

using System.Runtime.InteropServices;

namespace PortInterop
{
	internal class PortDiscovery
	{
		private const uint PORTMANAGE_WIN_ALLDEVICE_EVENTTYPE_PARAMREOUEST = 15;
		private const uint PARAM_EVENTTYPE_ADD = 0x10000;
		private const uint PARAM_EVENTTYPE_END = 0x10;
		private const uint PARAM_USB_ERR_SUCCES = 0;

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void FoundPortCallback(IntPtr pFoundPortInfo);


		[DllImport("SPSWE_GUL.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
		public static extern int SetCallbackFoundAllDeviceList(uint nControlCode, [MarshalAs(UnmanagedType.FunctionPtr)] FoundPortCallback pCallback, uint nParam1, uint nParam2);
		[DllImport("SPSWE_GUL.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
		public static extern int PortManageClose();
		[DllImport("SPSWE_GUL.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
		public static extern int CancelFoundDevice();

		static Action<Sps.Net.Port.Win32Sdk.PortInfo> foundHandler;
		/// <summary>
		/// The delegate must stay referenced while native code holds its function pointer. Kept
		/// only in a local variable, it could be garbage-collected, and a later native call would
		/// jump into freed memory.
		/// </summary>
		static FoundPortCallback callback;

		/// <summary>
		/// Field order, the Unicode char set and each SizeConst must match the native record. The
		/// ByValTStr strings are inline UTF-16 buffers, so any mismatch makes PtrToStructure read
		/// every later field from the wrong offset.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		
		public struct NativePortInfo
		{
			[MarshalAs(UnmanagedType.U4)]
			public uint Size;//構造体サイズ
			[MarshalAs(UnmanagedType.U4)]
			public uint Status;//インターフェースタイプ
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string Location;//ポート名
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string Model;//機種・モデル名
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
			public string DeviceId;//ユーザが設定することのできるパラメータ
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string PortName;//プリンタシリアル番号
			[MarshalAs(UnmanagedType.Bool)]
			public bool IsAvailable;//bit flag: IniFile使用:TRUE
			[MarshalAs(UnmanagedType.U4)]
			public uint Flags;//ポート削除フラグ（PARAM_PORTMANAGE_PORT_FLAG_OPENED...）
			[MarshalAs(UnmanagedType.U4)]
			public uint ErrorCode;//エラーコード（PARAM_USB_ERR_SUCCES...）

			/// <summary>
			/// Eight 32-bit values stored inline, which keep the managed layout the same size as
			/// the native record.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
			public uint[] Reserved;//予備
		}


		// 全機種運用向け
		/// <summary>
		/// windows検索API初期化
		/// </summary>
		public static void StartDiscovery(Action<Sps.Net.Port.Win32Sdk.PortInfo> e)
		{
			// The handler is set before the native registration, so the very first notification
			// already finds a handler.
			foundHandler = e;

			// Across restarts the existing delegate is reused, so native code and this field
			// always refer to the same instance.
			if (callback == null)
			{
				callback = new FoundPortCallback(OnPortFound);
			}

			// 検索通知登録
			SetCallbackFoundAllDeviceList(PORTMANAGE_WIN_ALLDEVICE_EVENTTYPE_PARAMREOUEST, callback, PARAM_EVENTTYPE_ADD, 0);
		}

		/// <summary>
		/// Windows検索API終了
		/// </summary>
		public static void StopDiscovery()
		{
			// The handler is cleared before the native unregister call, so any notification still
			// arriving returns early in OnPortFound. The delegate is let go only after the native
			// side has dropped its pointer.
			foundHandler = null;
			// 検索通知削除
			SetCallbackFoundAllDeviceList(PORTMANAGE_WIN_ALLDEVICE_EVENTTYPE_PARAMREOUEST, null, PARAM_EVENTTYPE_END, 0);

			// USBポート検索終了
			CancelFoundDevice();
			callback = null;
		}

		/// <summary>
		/// ポート管理通信DLLカウント減算
		/// </summary>
		public static void CloseManager()
		{
			// Closes the native port manager and ignores the return value. StopDiscovery does not
			// call this, so callers invoke it separately.
			PortManageClose();
		}

		/// <summary>
		/// Windows検索結果取得処理
		/// </summary>
		public static void OnPortFound(IntPtr pFoundPortInfo)
		{
			// After StopDiscovery the handler is null, and notifications are dropped without
			// reading the pointer.
			if (foundHandler != null)
			{
				string modelInfo = string.Empty;

				NativePortInfo info = (NativePortInfo)Marshal.PtrToStructure(pFoundPortInfo, typeof(NativePortInfo));
				// Records with any nonzero ErrorCode are skipped entirely.
				if (info.ErrorCode != PARAM_USB_ERR_SUCCES)
				{
					return;
				}
				// The port name defaults to DeviceId. Only Status 8 replaces it with PortName.
				string port = info.DeviceId;
				int type;
				// Status picks the type: 1 gives 2, 0x10002 and 0x20002 give 3, 4 gives 0, 8 gives
				// 1, and any other value drops the record. For example, Status 0x20002 with
				// DeviceId "COM3" yields Name "COM3", a description from ARG_0_SERIAL and Type 3.
				switch (info.Status)
				{
					case 1:
                        modelInfo = string.Format(Sps.Net.Port.Properties.Resources.ARG_0_ARG_1, info.DeviceId, info.Location);
						type = 2;
						break;
					case 0x10002:
					case 0x20002:
                        modelInfo = string.Format(Sps.Net.Port.Properties.Resources.ARG_0_SERIAL, info.DeviceId);
						type = 3;
						break;
					case 4:
                        modelInfo = string.Format(Sps.Net.Port.Properties.Resources.ARG_0_ARG_1_ISERIAL, info.DeviceId, info.Model);
						type = 0;

						break;
					case 8:
						// 履歴からの要請
						if (info.DeviceId != "")
						{
                            modelInfo = string.Format(Sps.Net.Port.Properties.Resources.ARG_0_ARG_1, info.DeviceId, info.Model);
						}
						else
						{
                            modelInfo = string.Format(Sps.Net.Port.Properties.Resources.ARG_0_ARG_1, info.PortName, info.Model);
						}
						port = info.PortName;
						type = 1;
						break;
					default:
						return;
				}
				// An empty identifier drops the record. For example, Status 1 with an empty
				// DeviceId gives an empty port and nothing is reported.
				if (string.IsNullOrEmpty(port) || string.IsNullOrEmpty(modelInfo))
				{
					return;
				}
				// The null-conditional call reads the field again, so a handler cleared after the
				// earlier check is not invoked.
				foundHandler?.Invoke(new Sps.Net.Port.Win32Sdk.PortInfo(port, modelInfo, type));
			}

		}

	}
}
