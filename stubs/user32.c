/*
 * Stand-in for the two user32 functions that the borderless windows call to be dragged by their
 * title row. Moving a window is the window manager's work, so both return and change nothing.
 */
int ReleaseCapture(void)
{
    return 1;
}

int SendMessage(void *window, int message, int wParam, int lParam)
{
    return 0;
}
