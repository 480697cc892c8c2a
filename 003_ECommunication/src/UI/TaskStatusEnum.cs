/*
 * Task progress states; IGNORE is -1, outside the 0 to 2 range of WAITING, RUNNING and COMPLETED.
 */
namespace ECommunication.UI
{
	internal enum TaskStatusEnum
	{
		IGNORE = -1,
		WAITING = 0,
		RUNNING = 1,
		COMPLETED = 2
	}
}
