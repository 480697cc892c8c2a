namespace ECommunication.EKontrol
{
    /// <summary>
    /// Represents the method that will handle of task async publish.
    /// </summary>
    /// <param name="asyncCookie">Asynchronous cookie.</param>
    public delegate void TaskAsyncCallback(string asyncCookie);
}
