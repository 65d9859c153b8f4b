// Stand-in for the Google Play Games plug-in: the namespace only, which GameFailScript names.
namespace GooglePlayGames {
}
