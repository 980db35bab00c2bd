// Libraries the scripts import but use nothing of (LitJson, Master Audio, EasyTouch): empty namespace
// declarations, so that their using directives compile.
namespace LitJson { }
namespace DarkTonic.MasterAudio { }
namespace HedgehogTeam.EasyTouch { }
