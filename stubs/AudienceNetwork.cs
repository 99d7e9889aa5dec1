// Stand-in for the Audience Network SDK's ad view (AudienceNetwork.AdView), which IAdViewBridge names;
// nothing calls the bridges, so it has no members.
namespace AudienceNetwork
{
    public class AdView { }
}
