// Stand-in for the build configuration (AMConfigsParser): no screenshot build, no paid build.
public static class AMConfigsParser
{
	public static class AMBuildParamsInside
	{
		public static readonly string build_type = "", payment = "";
	}
}
