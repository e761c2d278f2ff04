/*
 * Holds the game's audio keys and story text as static members, grouped by screen and level, plus
 * a helper that builds a doctor voice-over path from an index into DoctorVO. Nothing here loads or
 * checks assets: a key is only a string, so a typo or a moved file shows up only where it is
 * played. Several keys share the same path, and a few members are mutable statics rather than
 * const.
 */
using UnityEngine;

/// <summary>
/// Catalogue of audio resource paths and patient story texts. Most paths are relative keys handed
/// to AudioManager; the "PELVITOR1001/..." entries carry a longer prefix, so the two kinds are not
/// interchangeable.
/// </summary>
public class SoundConfig
{
    /// <summary>
    /// These open and close keys are the ones SoundView plays through playOpenSound and
    /// playCloseSound.
    /// </summary>
    public const string Sound_Pop_Up_Open = "UI/pop_up_open";
    public const string Sound_Pop_Up_Close = "UI/pop_up_close";
    public const string Sound_ClickBtn = "UI/button";
	public const string Sound_Click = "UI/Click";//点击
	/// <summary>
	/// Sound_ToolFinish and Sound_Shiny both resolve to "UI/shiny", and Sound_ToolDoneIcon and
	/// Sound_Pencil both resolve to "UI/pencil", so replacing one file changes every key that names
	/// it.
	/// </summary>
	public const string Sound_ToolFinish = "UI/shiny";//工具完成音效
    public const string Sound_LevelFinish = "UI/magicfinish";//关卡完成音效
    public const string Sound_LevelFailed = "UI/Menu_FailError09"; //失败音效
	public const string Sound_RopeSwing = "UI/RopeSwing";//绳子摆动音效
	public const string Sound_ToolDoneIcon = "UI/pencil";//工具完成图标显示
	public const string Sound_Heart = "UI/heart";
    /// <summary>
    /// Sound_Button and Sound_SelectTool are the same path, "UI/button36".
    /// </summary>
    public const string Sound_Button = "UI/button36";
    public const string Sound_HdfxPopup = "UI/hd_fx_sys_popup";
    public const string Sound_SelectTool = "UI/button36";
    public const string Sound_Voice27 = "UI/hannah27";
	/// <summary>
	/// Four names; nothing in this class links an index here to the story arrays or the background
	/// tracks below.
	/// </summary>
	public static readonly string [] PatientNames = { "Catherine Rogers","Mr. Stuart","Charlotte Bancroft","Jacob Garcia"};
	/// <summary>
	/// Prefixes the voice-over folder to the entry at index, which must lie from 0 to 10; any other
	/// index throws IndexOutOfRangeException. The index is the array position, not the number at
	/// the start of the name: GetDoctorVO(3) returns the path ending "5. Cardiac catheterization",
	/// and GetDoctorVO(5) returns the one ending "4. Pericardial cyst".
	/// </summary>
	public static string GetDoctorVO(int index)
	{
		return "PELVITOR1001/Audios/VO/Doctor/"+ DoctorVO[index];
	}
	/// <summary>
	/// Eleven entries; the last three are not numbered steps but the success line and the two
	/// warning lines, one for each pronoun.
	/// </summary>
	public static readonly string [] DoctorVO = { 
		"1. Normal check","2. Open the chest.","3. Close the chest","5. Cardiac catheterization","6. Heart aorta replacement",
		"4. Pericardial cyst","7. Vein Blockage","8. Heart Transplant","Congratulations! The operation was successful","Hurry up! He's in danger!",
		"Hurry up! She's in danger!"};
	/// <summary>
	/// Unlike the keys around it, HeartBeat is a mutable static field, so code elsewhere can
	/// reassign it at run time.
	/// </summary>
	public static string HeartBeat = "UI/stethophone_heartbeat";
	/* texts array */
	public static readonly string [] ladySounds = 
			{"1. Here comes my favorite day of the year - Black Friday!",
					"2. There are so many top brands that are ON SALE!!",
					"3. Why not come and join me You will be losing money if you don’t buy anything!",
					"4. Let me DROWN in the crazy shopping mania!",
					"5. I love this! Look at those beautiful purple shoes in Valentino’s new collection! They are so gorgeous!",
					"6. What The last pair just sold out",
					"7. Oh...my heart...help..",
					"8. Thanks, doctor. Give me my phone please",
					"9. There are two hours to go before Black Friday ends",
					"10. I can still do all my online shopping!"};
	
	/// <summary>
	/// The four numbered story arrays hold 10, 6, 5 and 5 lines in story order, and each line
	/// starts with its one-based number, so uncleSounds[0] begins "1. ".
	/// </summary>
	public static readonly string [] uncleSounds = 
	{"1. I've just won $10,000 in the lottery!",
		"2. After so many years in vain, I finally won!",
		"3. My family will be so proud of me!",
		"4. Wait....my heart isn’t feeling too good..",
		"5. Call the ambulance for me please..",
		"6. What The doctor bill is $10,000! All I’ve won is a surgery!"};
	
	/// <summary>
	/// The numbered arrays are not just the plain ones with a prefix added, because some
	/// punctuation differs too: girlSounds[3] has "attack… Oh no!" where girlSoundTexts[3] has
	/// "attack. Oh no!". Match them by index, not by stripped text.
	/// </summary>
	public static readonly string [] girlSounds = 
	{"1. You won’t believe what just happened!!",
		"2. Mason and I have been friends for ten years, but nobody knew that I secretly loved him!",
		"3. We were just enjoying the starry night, and suddenly he kissed my forehead and said he wanted to be with me!",
		"4. And, that’s the exact moment I got a heart attack… Oh no!",
		"5. Hey Mason. Do you still want to be with me"
	};
	public static readonly string [] boySounds = 
	{"1. That was really scary!",
		"2. I was watching a horror movie called ‘Nobody Is Alone’",
		"3. And, suddenly I saw somebody standing in the corner!",
		"4. My heart almost popped out of my chest!",
		"5. Come on... what kind of person would put the mop upside down in the corner"
	};
	/// <summary>
	/// The Texts arrays carry the same lines without the number prefix, with the same counts of 10,
	/// 6, 5 and 5, so index i names the same line in both arrays of a pair.
	/// </summary>
	public static readonly string [] ladySoundTexts = 
			{"Here comes my favorite day of the year - Black Friday!",
					"There are so many top brands that are ON SALE!!",
					"Why not come and join me? You will be losing money if you don’t buy anything!",
					"Let me DROWN in the crazy shopping mania!",
					"I love this! Look at those beautiful purple shoes in Valentino’s new collection! They are so gorgeous!",
					"What? The last pair just sold out?",
					"Oh...my heart...help..",
					"Thanks, doctor. Give me my phone please",
					"There are two hours to go before Black Friday ends",
					"I can still do all my online shopping!"};
	
	public static readonly string [] uncleSoundTexts = 
	{"I've just won $10,000 in the lottery!",
		"After so many years in vain, I finally won!",
		"My family will be so proud of me!",
		"Wait...my heart isn’t feeling too good..",
		"Call the ambulance for me please..",
		"What? The doctor bill is $10,000! All I’ve won is a surgery!"};
	
	public static readonly string [] girlSoundTexts = 
	{"You won’t believe what just happened!!",
		"Mason and I have been friends for ten years, but nobody knew that I secretly loved him!",
		"We were just enjoying the starry night, and suddenly he kissed my forehead and said he wanted to be with me!",
		"And, that's the exact moment I got a heart attack. Oh no!",
		"Hey Mason. Do you still want to be with me?"
	};
	public static readonly string [] boySoundTexts = 
	{"That was really scary!",
		"I was watching a horror movie called ‘Nobody Is Alone’",
		"And, suddenly I saw somebody standing in the corner!",
		"My heart almost popped out of my chest!",
		"Come on... what kind of person would put the mop upside down in the corner?"};

    //pelvitor102
    public const string Sound_Cracking = "UI/cracking";//鸡蛋开裂
    public const string Sound_MagicWand = "UI/MagicWand";//魔法棒敲晶体石完成音效
    public const string Sound_Pencil = "UI/pencil";//铅笔音效
	public const string Sound_Typing = "UI/typing";
	/// <summary>
	/// Unlike its neighbours, this key is a mutable static in the "LV/" folder.
	/// Sound_Inflate_Air_Pump further down has the same file name under "Lv1/", so the two are
	/// different paths.
	/// </summary>
	public static string Sound_InflateAirPump = "LV/inflate_air_pump_6";//气球泵吹气
	public const string Sound_Shiny = "UI/shiny";
	public const string Sound_Endoscope = "UI/endoscope_nose_pick";//内窥镜拿取音效
	public const string Sound_UnLock = "UI/KeyUnlock";//解锁音效
    //praise
    public const string Sound_Amazing = "UI/amazing";
    /// <summary>
    /// The praise keys are separate one-word clips, and nothing here chooses among them, so any
    /// random pick is up to the callers.
    /// </summary>
    public const string Sound_GoodJob = "UI/good_job";
    public const string Sound_Great = "UI/great";
    public const string Sound_Perfect = "UI/perfect";
    public const string Sound_Lovely = "UI/lovely";
    public const string Sound_Cool = "UI/cool";
    public const string Sound_Nice = "UI/Nice";
    public const string Sound_Stunning = "UI/stunning";
    //PELVITOR103
    public const string Sound_Logohit = "LvHome/logohit";
    public const string Sound_Logo = "PELVITOR1001/Audios/VO/Heart Surgery - ER Doctor";
    public const string Sound_HeartBroken = "LvHome/heartbroken";
    public const string Sound_PlayVoice = "LvHome/femaleplaybutton";
    public const string Sound_Book = "LvStory/book";
    public const string Sound_Previously = "LvStory/previouslycheerleader";
    /// <summary>
    /// Story1 to Story4 are separate consts, so choosing one by number needs a mapping outside this
    /// class.
    /// </summary>
    public const string Sound_Story1 = "LvStory/story1";
    public const string Sound_Story2 = "LvStory/story2";
    public const string Sound_Story3 = "LvStory/story3";
    public const string Sound_Story4 = "LvStory/story4";
    public const string Sound_ClickLevel = "UI/hd_fx_sys_itemplus";
    /// <summary>
    /// There is one button clip per map level, numbered 1 to 5 like the Lv1 to Lv5 folders below.
    /// </summary>
    public const string Sound_BtnLv1 = "LvMap/1btn";
    public const string Sound_BtnLv2 = "LvMap/2btn";
    public const string Sound_BtnLv3 = "LvMap/3btn";
    public const string Sound_BtnLv4 = "LvMap/4btn";
    public const string Sound_BtnLv5 = "LvMap/5btn";

    /// <summary>
    /// Each level group opens with its lvNstory clip, followed by that level's effects and voice
    /// lines.
    /// </summary>
    public const string Sound_Lv1Story = "Lv1/lv1story";
    /// <summary>
    /// Sound_Bell and Sound_Pickup_Bell are both "Lv1/Bell".
    /// </summary>
    public const string Sound_Bell = "Lv1/Bell";
    public const string Sound_GoUp = "Lv1/GoUp";
    public const string Sound_Pickup_PaperNote4 = "Lv1/Pickup_PaperNote4";
    public const string Sound_Pickup_Bell = "Lv1/Bell";
    public const string Sound_Comb_Use = "Lv1/comb_use";
    public const string Sound_Inflate_Air_Pump = "Lv1/inflate_air_pump_6";
    public const string Sound_WaterDrop = "Lv1/water_drop";
    public const string Sound_Drink = "Lv1/Drink2";
    public const string Sound_Much_Better = "Lv1/much_better";
    public const string Sound_Phone_Msg = "Lv1/phonemsg";
    /// <summary>
    /// Numbered voice clips keep counting across later level folders instead of restarting, so the
    /// next number for a speaker may sit in a different LvN group.
    /// </summary>
    public const string Sound_Smith1 = "Lv1/smith1";
    public const string Sound_Haley1 = "Lv1/haley1";
    public const string Sound_Smith2 = "Lv1/smith2";
    public const string Sound_Haley2 = "Lv1/haley2";
    public const string Sound_Smith3 = "Lv1/smith3";
    public const string Sound_Haley3 = "Lv1/haley3";


    public const string Sound_Lv2Story = "Lv2/lv2story";
    public const string Sound_Facet = "Lv2/facet";
    public const string Sound_Sparkling = "Lv2/sparkling";

    public const string Sound_Lv3Story = "Lv3/lv3story";
    public const string Sound_Crowd = "Lv3/crowd";
    public const string Sound_Areyouready = "Lv3/areyouready";
    public const string Sound_Clapping = "Lv3/clapping";
    public const string Sound_Fly = "Lv3/fly";
    public const string Sound_Jump = "Lv3/jump";
    /// <summary>
    /// These Voice keys live in "Lv3/", whereas Sound_Voice27 near the top lives in "UI/", so the
    /// folder cannot be read from the key name.
    /// </summary>
    public const string Sound_Voice17 = "Lv3/hannah17";
    public const string Sound_Filtericon8 = "Lv3/select_filtericon8";
    public const string Sound_Filtericon2 = "Lv3/select_filtericon2";
    public const string Sound_ShortCountdown = "Lv3/ShortCountdown";
    public const string Sound_Voice39 = "Lv3/hannah39";
    public const string Sound_Voice16 = "Lv3/hannah16";
    public const string Sound_Voice41 = "Lv3/hannah41";
    public const string Sound_Jason1 = "Lv3/jason1";
    public const string Sound_Evelyn1 = "Lv3/evelyn1";
    public const string Sound_Evelyn2 = "Lv3/evelyn2";
    public const string Sound_Haley4 = "Lv3/haley4";

    public const string Sound_Lv4Story = "Lv4/lv4story";
    public const string Sound_FixIt = "Lv4/fixit";
    public const string Sound_Evelyn3 = "Lv4/evelyn3";
    public const string Sound_Evelyn4 = "Lv4/evelyn4";
    public const string Sound_Evelyn5 = "Lv4/evelyn5";
    public const string Sound_Evelyn6 = "Lv4/evelyn6";
    public const string Sound_Haley5 = "Lv4/haley5";
    public const string Sound_Haley6 = "Lv4/haley6";
    public const string Sound_Haley7 = "Lv4/haley7";

    public const string Sound_Lv5Story = "Lv5/lv5story";
    public const string Sound_Tearup = "Lv5/tearup";
    public const string Sound_PouringCaramel = "Lv5/PouringCaramel";
    public const string Sound_Bite = "Lv5/BITE";
    public const string Sound_NewMessage = "Lv5/New_Message_3";
    public const string Sound_Haley8 = "Lv5/haley8";
    public const string Sound_Haley9 = "Lv5/haley9";
    public const string Sound_Jason2 = "Lv5/jason2";
    public const string Sound_Jason3 = "Lv5/jason3";
    public const string Sound_Jason4 = "Lv5/jason4";
    public const string Sound_Jason5 = "Lv5/jason5";

    /// <summary>
    /// The "LV/" folder differs in letter case from the "Lv1/" to "Lv5/" folders, so the two
    /// spellings are not interchangeable where paths are case-sensitive.
    /// </summary>
    public const string Sound_CD_DONE = "LV/cleansingmilk_pick";//洗脸CD信音效
    //PELVITOR106
    public const string Sound_Fail = "UI/fail";
    public const string Sound_DI = "UI/thermometer";//耳温枪
    public const string Sound_DI_SHORT = "UI/thermometer_normally";//耳温枪
    public const string Sound_Spray = "UI/medical_spray_use";//医用喷雾消毒
    public const string Sound_Needle = "UI/needle";//置换输液
    public const string Sound_Inject = "UI/inject";
    public const string Sound_Pencil_Lines = "UI/pencil_lines";//针刺麻醉
    public const string Sound_Cut = "UI/cut_meat";//切除新肉
    public const string Sound_Scissor = "UI/scissor";//清创
    public const string Sound_Acne_Pick = "UI/acneneedle_pick";//痘痘针
    public const string Sound_Fixator_Pick = "UI/arm_fixator_pick";//固定器
    public const string Sound_Paint = "UI/Painting";
    public const string Sound_Tearing_Fabric = "UI/tearing-fabric";
    public const string Sound_Knife = "UI/Knife 1";
    public const string Sound_Tongs_Use = "UI/tongs_use";//腋毛镊子
    public const string Sound_ScrubPic = "UI/scrubcream_pick";//洗面奶
    public const string Sound_Scar_Pick = "UI/scar_ointment_pick";//药膏
    public const string Sound_Tube_Use = "UI/tube_use";//涂药膏抹平
    public const string Sound_Plate_Reverse = "UI/woundplast_use";
    public const string Sound_HardMode_In = "UI/hardmode_in";//挑战音效进
    public const string Sound_HardMode_Out = "UI/hardmode_out";//挑战音效出
    public const string Sound_Cucumber = "UI/cucumber_use";//涂黄瓜
    public const string Sound_Bandage = "UI/bandage_pick";//绷带
    public const string Sound_Saw = "UI/saw";//锯骨
    //BGM

    public const string HomeBGM = "PELVITOR1001/Audios/BGM/1. Home/spying music 08a-old1";

    /// <summary>
    /// BGM paths use the full "PELVITOR1001/Audios/BGM" prefix, and the folder names must match the
    /// asset layout exactly.
    /// </summary>
    public const string MapBGM = "PELVITOR1001/Audios/BGM/2. Map/111";
    /// <summary>
    /// Each story type has one opening-animation track in its own subfolder. Those subfolder names
    /// are not ASCII, and the file names include spaces and parentheses, as in "Drama (Short)".
    /// </summary>
    public const string LadyStoryBGM = "PELVITOR1001/Audios/BGM/3. Opening Animation/购物狂/Summer Party (Short)";
    public const string UncleStoryBGM = "PELVITOR1001/Audios/BGM/3. Opening Animation/老爷爷/Jazz for Girl";
    public const string GirlStoryBGM = "PELVITOR1001/Audios/BGM/3. Opening Animation/学生妹/Soft";
    public const string BoyStoryBGM = "PELVITOR1001/Audios/BGM/3. Opening Animation/小男孩/Drama (Short)";
    /// <summary>
    /// The leading numbers 1 to 5 in the BGM folder names are part of each path, not an order the
    /// code enforces.
    /// </summary>
    public const string EmergencyBGM = "PELVITOR1001/Audios/BGM/4. Operation/Emergency Room";
    public const string SurgeryAnimBGM = "PELVITOR1001/Audios/BGM/5. Ending Animation/Uplifting Acoustic Folk - loop";
}
