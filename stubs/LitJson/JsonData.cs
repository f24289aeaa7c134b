// Stand-in for LitJson's JsonData: LitJson comes from NuGet, which this project's machines do not
// reach. The project calls no member of it.
namespace LitJson
{
	public class JsonData
	{
	}
}
