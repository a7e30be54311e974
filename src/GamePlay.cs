/*
 * Runs a round of the stacking game as a scene singleton. While running, Update calls Run, which
 * spawns a cube from the active theme about once a second, from the 90 or 270 degree side at
 * random, and appends it to cubeObjs so that a cube's index is its layer. Each landing passed to
 * CheckPerfect extends or restarts a streak of same-degree landings, plays pooled effects and
 * scores through AddScore, which also credits one gem per 10 points. GameReset clears cubes and
 * counters, GameEnd saves the high score, and Revive drops unscored cubes and restarts.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class GamePlay : MonoBehaviour {

	public Skybox skybox;

	/// <summary>
	/// Set in Awake; PerfectStar reaches the star pool through it.
	/// </summary>
	public static GamePlay Instance = null;

	public CameraMover cameraMover;

	public RoleMgr roleMgr;

	/// <summary>
	/// Active theme, null until the first SelectTheme; it supplies cubes and colors and becomes the
	/// parent of spawned cubes.
	/// </summary>
	ThemeData themeData;

	public ThemeData[] allThemeData;

	// 创建一个CubeObj的集合，用于存放游戏画面中所有的方块
	private List<CubeObj> cubeObjs = new List<CubeObj>();

	// Perfect的光影特效，用于制作具有光芒效果的方块
	public PerfectEffect perfectEffectTemp;

	private PerfectEffectPool perfectEffectPool;

	// 天空中飘浮的闪星特效
	public PerfectStar perfectStarTemp;

	private PerfectStarPool perfectStarPool;

	// 连续完美时，出现的飘浮文字
	public TextEffect textEffectTemp;

	private TextEffectPool textEffectPool;

	// 存放能得到Perfect得分的集合，提供多方块连续Perfect判定
	private List<CubeObj> perfectObjs = new List<CubeObj>();

	// 记录方块停止移动的角度，用于Perfect判定
	private float perfectDegree;

	// 记录游戏是否开始运行
	private bool isGameRunning;

	// 设置方块生成间隔
	private float time = 1f;

	/// <summary>
	/// Count of scored landings since GameReset; Revive keeps only this many cubes.
	/// </summary>
	private int layer;

	private int score;

	/// <summary>
	/// Gems already credited this round, kept equal to score / 10 by AddScore.
	/// </summary>
	private int money;

	private float playTime;

	private int themeIndex;
    
	void Awake() {
		Instance = this;

		// 初始化所需的对象池
		perfectEffectPool = new PerfectEffectPool(perfectEffectTemp, 10);
		perfectStarPool = new PerfectStarPool(perfectStarTemp, 5);
		textEffectPool = new TextEffectPool(textEffectTemp, 5);
	}


	public PerfectEffectPool GetPerfectEffectPool() {
		return perfectEffectPool;
	}

	public PerfectStarPool GetPerfectStarPool() {
		return perfectStarPool;
	}

	public TextEffectPool GetTextEffectPool() {
		return textEffectPool;
	}

	// 获取第 index 层的方块，尚未出现时返回 null
	public CubeObj GetCubeObj(int index) {
		return index < cubeObjs.Count ? cubeObjs[index] : null;
	}

	// 设置天空的材质
	public void SetSkybox(Material skybox) {
		this.skybox.material = skybox;
	}

	// 游戏开始函数
	void Start () {
		Init();
	}

	// 根据索引值不同，创建，销毁不同主题对象
	public void SelectTheme (int index) {
		// Cubes are reset and dropped before the old theme is torn down, because AddNewCubeObj
		// parented them to that theme's transform.
		Destroy();

		if (themeData != null) 
		{
		    themeData.Destroy();
		}

		themeData = allThemeData[index];
		themeData.Init();
	}

	// 每帧调用游戏运行函数
	void Update () {
		if (isGameRunning) {
	        Run();
		}
        else
        {
	        if (Input.GetKeyDown(KeyCode.O))
	        {
	            themeIndex++;
                // Wraps around: with 5 themes, index 4 becomes 5 % 5 = 0.
                themeIndex %= UserData.ThemeCount;
                SelectTheme(themeIndex);
	        }
        }
	}

	// 初始化各种对象函数
	public void Init () {
		roleMgr.SelectRole(UserData.GetCurrentSelectedCharID());
		GetRole().Init();
		SelectTheme(UserData.GetCurrentSelectedThemeID());
	}

	// 获取角色脚本函数
	public Role GetRole () {
		return roleMgr.GetRole();
	}

	// 准备游戏函数
	public void GameReady () {
	}

	// 游戏开始函数
	public void GameStart () {
		playTime = 0;
		isGameRunning = true;
	}

	// 游戏结束函数
	public void GameEnd () {
		isGameRunning = false;

		if (score > UserData.GetHighestScore()) {
			UserData.SetHighestScore(score);
		}

	    MenuWindow.Instance.ShowResult();

		// When showGift is set, a 50-gem gift window is offered; otherwise a full-screen ad plays
		// only for users with ads.
		if (AdsMgr.showGift) {
			GiftBagWindow.Show(delegate {
				UserData.AddMoney(50);
				MenuWindow.Instance.WaitAndShowMoney();
				MenuWindow.Instance.ShowGemEffect();
				SoundMgr.Instance.PlayRewardSound();
			}, null);
		} else {
			if (UserData.HasAds()) {
				AdsMgr.Instance.ShowFullScreenAds(null);
			}
		}
	}

	// 游戏重置函数，用于重新准备一场游戏
	public void GameReset () {
		Destroy();

		if (UserData.IsRandomChar()) {
			roleMgr.RandomOne();
		}

		GetRole().Init();
		cameraMover.InitCamera();

		layer = 0;
		score = 0;
		money = 0;
		MenuWindow.Instance.ShowScore(score);

		if (UserData.IsRandomTheme()) {
			int currentThemeID = UserData.GetCurrentSelectedThemeID();
			int nextThemeID = UserData.GetRandomThemeID();
			// Rerolls until the theme differs, but only while more than one theme is owned, so a
			// player with a single theme keeps it.
			while (nextThemeID == currentThemeID && UserData.GetOwnThemeNum() > 1) {
				nextThemeID = UserData.GetRandomThemeID();
			}
			UserData.SetCurrentSelectedThemeID(nextThemeID);

			Color themeColor = UserData.GetThemeColor(nextThemeID);
			if (MenuWindow.Instance != null) {
				MenuWindow.Instance.SetThemeColor(themeColor);
			}

			Instance.SelectTheme(nextThemeID);
		}
	}

	// 开始游戏运行函数
	public void Run() {
		// time starts at 1, so the first running frame spawns a cube at once; Revive sets it to
		// 0.5 for a half-second wait.
		time += Time.deltaTime;

		// 以一秒为间隔，创建方块
		if (time >= 1) {
	        // Reset to 0, not reduced by 1, so any overshoot is dropped and the gap between cubes
	        // is at least a second.
	        time = 0;
	        AddRandomCubeObj();
		}

		// 游戏累计时长统计，用于广告事件判定
		playTime += Time.deltaTime;
	}

	// 游戏场景销毁
	public void Destroy () {
		// 循环重置所有CubeObj对象的显示状态，然后清空集合，以免重新开始游戏时的对象冲突
		for (int i = 0; i < cubeObjs.Count; i++) {
			cubeObjs[i].ResetCubeObj();
		}
		cubeObjs.Clear();
		perfectObjs.Clear();
	}

	// 创建随机方向出现的方块
	public void AddRandomCubeObj () {
		// Even odds of 90 or 270 degrees; speed is drawn from 35 to 45.
		float degree = Random.Range(0f, 1f) > 0.5f? 90 : 270;
		AddNewCubeObj(degree, Random.Range(35f, 45f));
	}

	// 创建确定位置与方向的方块
	public void AddNewCubeObj (float degree, float speed) {
        CubeObj cube = themeData.GetRandomCubeObj();
		cube.gameObject.SetActive(true);
		cube.transform.parent = themeData.transform;

		// cubeObjs.Count here is the new cube's layer index, which is used for its color and
		// passed to Show.
		cube.SetColor(themeData.GetColorByIndex(cubeObjs.Count));

		// 开始方块移动指令
		cube.Show(degree, speed, cubeObjs.Count);

		// 添加至方块集合
		cubeObjs.Add(cube);
	}

	// 检测Perfect
	public void CheckPerfect (CubeObj cubeObj) {
		// 如果集合中有数据，且角度不同，表示是多次Perfect，而不是连续的Perfect，因此清空集合
		if (perfectObjs.Count > 0 && Mathf.Abs(cubeObj.GetDegree() - perfectDegree) > 0.5) {
			// A difference above 0.5 degree ends the streak, and the new cube then starts a streak
			// of its own.
			perfectObjs.Clear();
		}

		// 如果是连续的Perfect，存储当前方块值与方向信息
		perfectDegree = cubeObj.GetDegree();
		// 将此方块信息添加信集合中
		perfectObjs.Add(cubeObj);

		// 如果集合长度大于等于2时，表示Perfect生效
		if (perfectObjs.Count >= 2) {
			// 循环当前Perfect集合，调用光影效果，让方块之间产生光影效果
			for (int i = 0; i < perfectObjs.Count; i++) {
				// 调用方块上的光影效果代码
				perfectObjs[i].Shine();
			}

			// 获取Perfect得分，最大值为4
			int count = Mathf.Min(perfectObjs.Count-1, 4);

			// 各种连续Perfect光影特效
			PlayPerfect(count, new Vector3(2.6f, 1f, 1f), new Vector3(0f, cubeObjs.Count-2, 0f));
			// Heights use the cube count as a y coordinate: effects at Count-2, the star at Count.
			GetPerfectStarPool().GetOne().Play(new Vector3(0f, cubeObjs.Count, 0f));
		}

		// 播放Perfect连击音效，同时统计Perfect得分
		int score = 0;
		// A streak of length 1 gives 1 point, 2 or 3 give 2, and 4 or more give 3; for example, a
		// fifth straight landing adds 3.
		switch(perfectObjs.Count) {
		case 1:
			score = 1;
			SoundMgr.Instance.PlayLandSound();
			break;

		case 2:
		case 3:
			SoundMgr.Instance.PlayPerfectSound();
			score = 2;
			break;
		default:
			SoundMgr.Instance.PlayPerfectSound();
			score = 3;
			break;
		}

		// 添加得分
		AddScore(score);
	}

    // Perfect时的光影效果代码
	public void PlayPerfect (int num, Vector3 size, Vector3 pos) {

		// 获取光影效果的尺寸
		float x = size.x;
		float y = 0.2f;
		float z = size.z;

		// Rings are staggered by 0.15 s: with num 3 they start at 0, 0.15 and 0.3 s.
		for (int l = 0; l < num; l ++) {
			// 由缓存池获取模式，创建光影效果
			PerfectEffect effect = Instance.GetPerfectEffectPool().GetOne();
			effect.transform.localRotation = Quaternion.identity;
			effect.SetPosition(pos);
			effect.SetSize(x, z, y);
			effect.PlayScale(0.15f * l, 1.5F);
		}
	}

	// 更新积分函数，并调用光影特效
	public void AddScore(int score) {
		layer ++;

		// 积分递增
		this.score += score;
		// 如果当前分数除以10，并不等于之前的分数除以10，则进行金币数值增加
		if (this.score / 10 != money) {
			// One gem is earned per 10 points and added to the stored total, so gems received
			// during the round are kept. A score of 27 gives money=2.
			UserData.AddMoney(this.score / 10 - money);
			money = this.score / 10;
		    MenuWindow.Instance.ShowMoney(false);
		}
		MenuWindow.Instance.ShowScore(this.score);

		// 显示分数的光影特效
		TextEffect effect = GetTextEffectPool().GetOne();
		// The floating "+n" text appears at the top cube's height.
		effect.Play(new Vector3(2, cubeObjs.Count - 1, -0.6f), "+"+score);
	}

	public void Revive () {
		// Removes every cube from index layer upward; i-- keeps the loop on the slot that RemoveAt
		// just refilled. With layer 5 and 7 cubes, indices 5 and 6 are removed, leaving 5.
		for (int i = layer; i < cubeObjs.Count; i++) {
			cubeObjs[i].ResetCubeObj();
			cubeObjs.RemoveAt(i);
			i--;
		}
		GetRole().Revive(cubeObjs.Count);
		isGameRunning = true;
		time = 0.5f;
	}
    
	public void Pause() {
		DOTween.timeScale = 0f;
		Time.timeScale = 0f;
	}

	public void Resume() {
		DOTween.timeScale = 1f;
		Time.timeScale = 1f;
	}

	// 积分精英，可获得广告的积分功能
	public void CheckAndSendGift() {
		// Acts after 20 seconds of running time and resets the clock, so it fires at most once per
		// 20 s of play.
		if (playTime >= 20) {
			playTime = 0;
			Instance.Pause();

			// While fewer than 3 gifts have been claimed, a gift window is shown; the count rises
			// only when its reward callback runs.
			if (UserData.GetGiftBagCount() < 3) {
				ShowGiftWindow();
			} else {
				if (UserData.HasAds()) {
					AdsMgr.Instance.ShowFullScreenAds(delegate {
						Instance.Resume();
					});
				} else {
					Instance.Resume();
				}
			}
		}
	}

	public void ShowGiftWindow() {
		// The first callback grants 50 gems and counts the gift; the second resumes the game
		// paused by CheckAndSendGift.
		GiftBagWindow.Show(delegate {
			UserData.AddMoney(50);
			MenuWindow.Instance.WaitAndShowMoney();
			MenuWindow.Instance.ShowGemEffect();
			SoundMgr.Instance.PlayRewardSound();

			UserData.SetGiftBagCount(UserData.GetGiftBagCount() + 1);
		}, delegate {
			Instance.Resume();
		});
	}

	public void ShowGiftWindowNoLimit() {
		GiftBagWindow.Show(delegate {
			UserData.AddMoney(50);
			MenuWindow.Instance.WaitAndShowMoney();
			MenuWindow.Instance.ShowGemEffect();
			SoundMgr.Instance.PlayRewardSound();
		}, delegate {
			Instance.Resume();
		});
	}

	void OnApplicationPause(bool pause) {
		if (pause) {
			if (AdsMgr.showGift) {
				ShowGiftWindowNoLimit();
			} else {
				if (UserData.HasAds()) {
					AdsMgr.Instance.ShowFullScreenAds(null);
				}
			}
		}
	}

}
