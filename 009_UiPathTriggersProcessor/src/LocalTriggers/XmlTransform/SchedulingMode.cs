/*
 * Declares an internal enum whose only value is Concurrent.
 */
namespace UiPath.TriggersProcessor.LocalTriggers.XmlTransform
{
    enum SchedulingMode { Concurrent }
}
