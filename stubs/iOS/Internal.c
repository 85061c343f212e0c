/* Stand-in for the iOS app's native side: the functions that the app links in for Unity's
   DllImport("__Internal"). They print what Unity hands them. */
#include <stdio.h>

void RecevieCommond(const char *json)
{
    printf("iOS RecevieCommond %s\n", json);
    fflush(stdout);
}

void _Test(void)
{
    printf("iOS _Test\n");
    fflush(stdout);
}
