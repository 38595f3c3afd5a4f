namespace UiPath.Studio.Contracts.Utils
{
    public static class ExecutionStateExtensionMethods
    {
        /// <summary>
        /// Gets whether the execution state is one of the states where new session can be started
        /// </summary>
        /// <remarks><see cref="ExecutionState.Available"/> or <see cref="ExecutionState.Suspended"/></remarks>
        public static bool IsInStartableState(this ExecutionState state)
        {
            return state == ExecutionState.Available
                || state == ExecutionState.Suspended;
        }

        /// <summary>
        /// Gets whether the execution state is one of the states where any command accepting can be executed
        /// </summary>
        /// <remarks>
        /// <see cref="ExecutionState.Paused"/>
        /// <see cref="ExecutionState.Started"/>
        /// <see cref="ExecutionState.Running"/> or
        /// <see cref="ExecutionState.Suspended"/>
        /// </remarks>

        public static bool IsInRunningState(this ExecutionState state)
        {
            switch (state)
            {
                case ExecutionState.Started:
                case ExecutionState.Paused:
                case ExecutionState.Running:
                case ExecutionState.Suspended:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Gets whether the execution state is one of the states where no session is running.
        /// </summary>
        /// <remarks>
        /// <see cref="ExecutionState.NotAvailable"/> or
        /// <see cref="ExecutionState.Available"/>
        /// </remarks>

        public static bool IsInIdleState(this ExecutionState state)
        {
            if (state == ExecutionState.Available
                || state == ExecutionState.NotAvailable)
            {
                return true;
            }

            return false;
        }
    }
}
