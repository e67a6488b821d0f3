/*
 * Checks that the generated resource and settings accessors return images, keep one shared
 * resource manager and settings instance, and return the culture that was set.
 */
using System.Drawing;
using System.Globalization;
using ExamBrowser.Properties;
using Xunit;

namespace ExamBrowser.Tests;

public class PropertiesTests
{
	[Fact]
	public void ImagesComeFromTheResourceFile()
	{
		Assert.IsAssignableFrom<Image>(Resources.webcam);
		Assert.Same(Resources.ResourceManager, Resources.ResourceManager);
	}

	[Fact]
	public void CultureSetIsReturned()
	{
		CultureInfo culture = CultureInfo.GetCultureInfo("id-ID");
		Resources.Culture = culture;
		Assert.Same(culture, Resources.Culture);
		Assert.NotNull(Resources.Lock_Lock_icon);
		// Clears the culture so later lookups use the thread's current UI culture again.
		Resources.Culture = null;
	}

	[Fact]
	public void SettingsDefaultIsOneInstanceWithTheDefaultUrl()
	{
		Assert.Same(Settings.Default, Settings.Default);
		Assert.Equal("https://exam-server.example/examservice/CBTservices/WorkstationService.svc", Settings.Default.ExamBrowser_Evbetec_WorkstationService_WorkstationService);
	}
}
