// Stand-in for Windows' user32.dll, of which the editor calls only PeekMessageA (CIdleHandler.AppStillIdle).
// Mono has no Win32 message queue to peek at, and it raises Application.Idle about every 15 ms even
// with no input. So this PeekMessageA reports "a message is waiting" once the current idle burst has
// run for about one frame: the idle loop then returns, Mono handles its own messages, and the next
// Idle event starts a new burst. It never fills in the message.
#include <chrono>

namespace
{
	typedef std::chrono::steady_clock Clock;
	const std::chrono::milliseconds kFrame(16);
	bool g_bInBurst = false;
	Clock::time_point g_tBurstStart;
}

extern "C" int PeekMessageA(void* /*lpMsg*/, void* /*hWnd*/, unsigned int /*wMsgFilterMin*/,
	unsigned int /*wMsgFilterMax*/, unsigned int /*wRemoveMsg*/)
{
	Clock::time_point tNow = Clock::now();
	if (!g_bInBurst)
	{
		g_bInBurst = true;
		g_tBurstStart = tNow;
	}
	if (tNow - g_tBurstStart >= kFrame)
	{
		g_bInBurst = false;
		return 1;
	}
	return 0;
}
