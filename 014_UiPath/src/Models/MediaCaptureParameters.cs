/*
 * Holds the media capture options for a run: screenshot timing and scale, video settings and a
 * target folder, serialized with Newtonsoft.Json.
 */
using Newtonsoft.Json;
using UiPath.Service.Api;

namespace UiPath.Models;

public sealed class ScreenshotCaptureParameters
{
    public TimeSpan Frequency { get; set; }
    public TimeSpan Duration { get; set; }
    public double ScaleFactor { get; set; }
}
public sealed class MediaCaptureParameters
{
    public ScreenshotCaptureParameters ScreenshotCapture { get; set; }
    public VideoRecordingSettings VideoCapture { get; set; }
    public string Folder { get; set; }

    /// <summary>
    /// Computed from which capture settings are non-null, so JsonIgnore keeps it out of serialized
    /// output; screenshots alone give Screenshots, video alone gives Video, and neither gives None.
    /// </summary>
    [JsonIgnore]
    public MediaCaptureType Type
    {
        get
        {
            var isScreenshot = ScreenshotCapture != null;
            var isVideo = VideoCapture != null;
            return (isScreenshot, isVideo) switch
            {
                (false, false) => MediaCaptureType.None,
                (true, false) => MediaCaptureType.Screenshots,
                (false, true) => MediaCaptureType.Video,
                (true, true) => throw new NotImplementedException()
            };
        }
    }
}
