/* Stand-in for Windows' user32.dll, built as libuser32.so: only SetForegroundWindow, the one call that
   the program makes (Utilities.InputBox). There is no window manager to ask here: it reports success. */
int SetForegroundWindow(void *hWnd)
{
    (void)hWnd;
    return 1;
}
