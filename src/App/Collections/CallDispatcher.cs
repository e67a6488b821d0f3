/*
 * Routes an integer token to one operation on the generated resource and settings classes, reading
 * or writing their private static fields through reflection. Tokens not handled by the switch are
 * mapped to an image resource name and looked up in the resource manager with the current resource
 * culture.
 */
using System;
using System.Configuration;
using System.Reflection;
using System.Resources;
using ExamBrowser.Properties;

namespace App.Collections;

internal static class CallDispatcher
{
	private const BindingFlags StaticField = BindingFlags.Static | BindingFlags.NonPublic;

	/// <summary>
	/// Field handles are resolved once, at type initialization; if a name is not found, GetField
	/// returns null and the first use of that handle throws.
	/// </summary>
	private static readonly FieldInfo resourceMan = typeof(Resources).GetField("resourceMan", StaticField);

	private static readonly FieldInfo resourceCulture = typeof(Resources).GetField("resourceCulture", StaticField);

	private static readonly FieldInfo defaultInstance = typeof(Settings).GetField("defaultInstance", StaticField);

	internal static object Invoke(int token, object instance, object[] args)
	{
		switch (token)
		{
		case 7988464:
			// Creates the resource manager on first request, so later calls get back the same
			// instance.
			if (resourceMan.GetValue(null) == null)
			{
				resourceMan.SetValue(null, new ResourceManager("ExamBrowser.Properties.Resources", typeof(Resources).Assembly));
			}
			return resourceMan.GetValue(null);
		case 7989104:
			return resourceCulture.GetValue(null);
		case 7989132:
			resourceCulture.SetValue(null, args[0]);
			return null;
		case 7963369:
			defaultInstance.SetValue(null, SettingsBase.Synchronized(new Settings()));
			return null;
		case 7964563:
			return defaultInstance.GetValue(null);
		case 7964591:
			return ((SettingsBase)instance)["ExamBrowser_Evbetec_WorkstationService_WorkstationService"];
		default:
			// Any other token is treated as an image; ImageName throws ArgumentOutOfRangeException
			// for tokens outside its table.
			return Resources.ResourceManager.GetObject(ImageName(token), Resources.Culture);
		}
	}

	private static string ImageName(int token)
	{
		return token switch
		{
			7989164 => "Lock_Lock_icon", 
			7986457 => "Lock_Unlock_icon", 
			7985278 => "test2", 
			7985108 => "test3", 
			7982363 => "test4", 
			7981136 => "ram", 
			7980936 => "processor", 
			7979714 => "windowsg", 
			7976997 => "monitor", 
			7976895 => "audio", 
			7975679 => "onlinetest", 
			7972951 => "koneksiinter", 
			7972739 => "ceklis", 
			7971578 => "silang", 
			7968802 => "elrorio2", 
			7968701 => "botarrow3", 
			7967464 => "jam2", 
			7964721 => "webcam", 
			_ => throw new ArgumentOutOfRangeException(nameof(token)), 
		};
	}
}
