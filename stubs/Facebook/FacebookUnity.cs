// Stand-in for the Facebook SDK's namespace Facebook.Unity (only imported by SNSManager; all calls go through SPFacebook).
namespace Facebook.Unity
{
}
