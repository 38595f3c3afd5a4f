/*
 * Test helper that awaits a task and passes only if it throws OperationCanceledException,
 * otherwise reporting the task together with the actual outcome.
 */
using System;
using System.Threading.Tasks;

namespace UiPath.Shared.Tests
{
    public static class TestExtensions
    {
        public static async Task ShouldThrowOperationCanceledException(this Task task)
        {
            try
            {
                await task;
            }
            catch (OperationCanceledException)
            {
                return;
            }
            catch (Exception e)
            {
                throw new Exception($"{task}\r\n\tshould throw\r\n{nameof(OperationCanceledException)}\r\n\tbut threw\r\n{e.GetType().FullName}.");
            }
            throw new Exception($"{task}\r\n\tshould throw\r\n{nameof(OperationCanceledException)}\r\n\tbut did not throw anything.");
        }
    }
}
