/*
 * Runs one round of a falling-block puzzle: a grid of coloured blocks gains a new bottom row each
 * time a timer fills, and clicking a group of same-coloured neighbours clears it for points. Each
 * clear runs a fixed chain driven by the five IntervalTimer objects: blockClicked removes blocks
 * and may turn the clicked one into a bomb, onExplodeTime calls checkFall, onFallTime drops
 * blocks, checkMerge and onMergeTime slide columns together, and resumeControl makes blocks
 * clickable again. The shared grid blocks is read and rewritten by every step, and isExploding
 * holds back row adding until that chain ends. A game ends when a new row would push a block past
 * the top row, after which every block drops and the game-over window opens.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Holds score, level and grid state for one page; OnInit builds the game once, and MenuHandle
/// tears down its timers and grid before leaving.
/// </summary>
public class MainPage : PageInterface {
	
	/// <summary>
	/// Number displays for level, score and high score; the score and highscore setters tween them
	/// by the change, while the level setter sets its number directly.
	/// </summary>
	public GameScoreScript LevelNum;
	public GameScoreScript ScoreNum;
	public GameScoreScript HighNum;
	public Animator record_link;
	public Sprite Empty_link;
	public Block Block_link;
	public IntervalTimer Timer_link;
	public GameObject timeBar;
	/// <summary>
	/// Effect prefabs chosen by the id passed to ShowExplision.
	/// </summary>
	public GameObject[] Exp_link;
	public MeshRenderer BombExplosion;
	public Effect_RowBomb RowBomb_link;
	public OverWins OverWins_link;
	public Pausewins Pausewins_link;
	public GameButton PauseButton;
	public PopScore_style PopScore_link;
	public GameObject KuangBG;
	/// <summary>
	/// A non-null OverWins_Obj blocks pausing and a second game-over window; MenuHandle disposes
	/// whichever window is open.
	/// </summary>
	private Pausewins PauseWins_Obj;
	private OverWins OverWins_Obj ;
	/// <summary>
	/// Set when the record animation plays, or at the first score when the stored high score was 0,
	/// and never cleared, so the animation shows at most once per page.
	/// </summary>
	private bool newRecord;//新纪录
	private int _highscore;
	public int highscore{
		get{
			return _highscore;
		}
		set{
			BeforeHighScore = _highscore;
			_highscore = value;
			// The tween gets addNum of a twenty-fifth of the rise, raised to at least 4; a rise of
			// 300 gives 12, a rise of 50 gives 2, which becomes 4.
			int addnum = (_highscore - BeforeHighScore)/25;
			if(addnum<4)addnum = 4;
			Hashtable para = new Hashtable();
			para.Add("addNum",addnum);
			HighNum.TweenToNumber(_highscore-BeforeHighScore, para);
		}
	}
	private int _score;
	public int score{
		get{
			return _score;
		}
		set{
			BeforeScore = _score;
			_score = value;
			int addnum = (_score - BeforeScore)/25;
			if(addnum<4)addnum = 4;
			Hashtable para = new Hashtable();
			para.Add("addNum",addnum);
			ScoreNum.TweenToNumber(_score - BeforeScore, para);
			// Beating the high score plays the record animation only once, and none at all when
			// the old high score was 0; the high score then follows the score upward.
			if(highscore<score){
				if(highscore==0){
					newRecord = true;
				}
				if(!newRecord){
					showNewRecord();
				}
				highscore = score;
			}
		}
	}
	/// <summary>
	/// Values from before the last set, used to compute how far each display tweens.
	/// </summary>
	private int BeforeScore;
	private int BeforeHighScore;

	/// <summary>
	/// Rows added this game; every LEVEL_ROWS of them raises the level.
	/// </summary>
	private int noOfRowsAdded;

	/// <summary>
	/// DIMENSION_Y + 1 rows of DIMENSION_X cells; row 0 is the top, rows up to DIMENSION_Y - 1 are
	/// in play, and row DIMENSION_Y holds a new row only while it slides in. Empty cells are null.
	/// </summary>
	private ArrayList blocks;//二维数组
	/// <summary>
	/// Preview blocks whose colours are copied into the next added row; they are not part of
	/// blocks.
	/// </summary>
	private ArrayList nextBlocks;
	/// <summary>
	/// Blocks are taken out of blocks while they fall or slide and are put back when they reach
	/// their target.
	/// </summary>
	private ArrayList fallingBlocks;//下落数组
	private ArrayList mergingBlocks;//合并数组
	/// <summary>
	/// nextTimer fills the time bar, addTimer slides a new row in, explodeTimer waits after a
	/// clear, and fallTimer and mergeTimer animate falling and sliding; all five are paused and
	/// resumed together.
	/// </summary>
	private IntervalTimer nextTimer;
	private IntervalTimer addTimer;
	private IntervalTimer explodeTimer ;
	private IntervalTimer fallTimer ;
	private IntervalTimer mergeTimer ;
	/// <summary>
	/// Times in milliseconds from Time.time at which falling, sliding and the current row wait
	/// began.
	/// </summary>
	private int startFallTime;
	private int startMergeTime;
	private int lastRowTime;
	/// <summary>
	/// Blocks still dropping after game over; DropOneComplete counts it down.
	/// </summary>
	private int dropNums;

	/// <summary>
	/// How many entries of the shuffled BLOCK_COLOURS new blocks draw from, set by level.
	/// </summary>
	private int block_num = 3;
	private int _level = 1;
	public int level{
		get{
			return _level;
		}
		set{
			_level = value;
			// Colour count grows with level: 3 below level 8, 4 below 50, and 5 from then on.
			if(_level<8){
				block_num = 3;
			}else if(level<50){
				block_num = 4;
			}else{
				block_num = 5;
			}
			// The row wait shrinks linearly with level and is clamped at LEVEL_MINTIMEPERROW; with
			// an initial 10000 and a decrease of 500, level 5 would give 10000 - 4 * 500 = 8000.
			timePerRow = GameConfig.LEVEL_INITIALTIMEPERROW - (level - 1) * GameConfig.LEVEL_TIMEPERROWDECREASE;
			if (timePerRow < GameConfig.LEVEL_MINTIMEPERROW) {
				timePerRow = GameConfig.LEVEL_MINTIMEPERROW;
			}
			LevelNum.setNumber(_level);
		}
	}
	/// <summary>
	/// Milliseconds the time bar takes to fill before a row is added.
	/// </summary>
	private int timePerRow = 1000;
	private Sprite blocksHolder;//新建对象，用来放所有Block
	/// <summary>
	/// While true, onNextTime still moves the bar but adds no row.
	/// </summary>
	private bool isExploding;//是否在爆炸中
	private bool pauseBool;//是否暂停
	/// <summary>
	/// Time.time in milliseconds at pausing, used by ResumeHandle to shift lastRowTime.
	/// </summary>
	private int PauseTimes;//暂停时间
	// Use this for initialization
	void Start () {
		// Moves the frame background KuangBG and the time bar by the screen offset after the base
		// adaptation.
		Adaptation();
	}
	public void Adaptation(){
		base.Adaptation();
		MoveLocalBy(KuangBG.transform, ScreenAdaptation.main_off_y);
		MoveLocalBy(timeBar.transform, ScreenAdaptation.main_off_y);
	}
	
	public override void OnInit(GameControl game){
		// The init flag makes OnInit build the game only on its first call.
		if(!init){
			PageName = "MainPage";
			init = true;
			base.OnInit (game);
			initGame();
		}
	}
	/// <summary>
	/// 初始化游戏
	/// </summary>
	public void initGame(){
		Control.Music.Resume();
		LevelNum.init();
		ScoreNum.init();
		HighNum.init();
		blocksHolder =  (Sprite)Instantiate(Empty_link ); 
		blocksHolder.transform.parent = transform;
		blocksHolder.SetFlashPostion(0, 0);
		// Score is zeroed while highscore is still 0, so the score setter sees no record; the
		// stored high score is loaded only afterwards.
		score = 0;
		// Setting level also sets block_num and timePerRow before any block is created.
		level = 1;
		noOfRowsAdded = 0;

		highscore = GameData.getHighScore();

		// Each timer is a fresh copy of Timer_link parented here, named with IntervalTimer.ID and
		// cleared so it does not run until started.
		nextTimer = (IntervalTimer)Instantiate(Timer_link);
		nextTimer.transform.parent = transform;
		nextTimer.name = "Timer_" + IntervalTimer.ID;
		nextTimer.ClearInterval();

		addTimer = (IntervalTimer)Instantiate(Timer_link);
		addTimer.transform.parent = transform;
		addTimer.name = "Timer_" + IntervalTimer.ID;
		addTimer.ClearInterval();

		explodeTimer = (IntervalTimer)Instantiate(Timer_link);
		explodeTimer.transform.parent = transform;
		explodeTimer.name = "Timer_" + IntervalTimer.ID;
		explodeTimer.ClearInterval();

		fallTimer = (IntervalTimer)Instantiate(Timer_link);
		fallTimer.transform.parent = transform;
		fallTimer.name = "Timer_" + IntervalTimer.ID;
		fallTimer.ClearInterval();

		mergeTimer = (IntervalTimer)Instantiate(Timer_link);
		mergeTimer.transform.parent = transform;
		mergeTimer.name = "Timer_" + IntervalTimer.ID;
		mergeTimer.ClearInterval();

		// These must come after the timers and blocksHolder exist, since blocks are parented to
		// blocksHolder and generateNextBlocks starts nextTimer.
		createBlocks();
		createNextBlocks();
		generateNextBlocks();

		GameData.HideAd();
		PauseButton.addEventListener(Event.EVENT_MOUSE_UP,PauseHandle);
	}
	
	void createBlocks(){
		// Shuffles the shared colour list, so the first block_num colours, the only ones drawn,
		// differ from game to game.
		GameConfig.BLOCK_COLOURS = publicMethods.RandomArray(GameConfig.BLOCK_COLOURS);
		Block block = null;
		blocks = new ArrayList();
		int i = 0;
		// Builds DIMENSION_Y + 1 empty rows, the last one for incoming rows.
		for(int j=0;j<=GameConfig.DIMENSION_Y;j++){
			ArrayList ary = new ArrayList();
			for(i=0;i<GameConfig.DIMENSION_X;i++){
				ary.Add(null);
			}
			blocks.Add(ary);
		}

		// Fills the bottom BLOCK_INITIALROWS rows in play; with DIMENSION_Y 10 and 3 initial rows
		// that is rows 7 to 9.
		for(int j=0;j<GameConfig.BLOCK_INITIALROWS;j++){
			for(i=0;i<GameConfig.DIMENSION_X;i++){
				block = (Block)Instantiate(Block_link);
				block.transform.parent = blocksHolder.transform;//添加到blocksHolder对象下
				block.Game = this;
				block.init(i, GameConfig.DIMENSION_Y-GameConfig.BLOCK_INITIALROWS+j,
				           (int)GameConfig.BLOCK_COLOURS[UnityEngine.Random.Range(0,block_num)], false);
				publicMethods.Set2AryBlock(blocks, GameConfig.DIMENSION_Y-GameConfig.BLOCK_INITIALROWS+j, i, block ,false);
			}
		}
	}

	/// <summary>
	/// One preview block per column, made once and recoloured by generateNextBlocks each round.
	/// </summary>
	public void createNextBlocks(){
		nextBlocks = new ArrayList();
		Block block;
		for(int i=0;i<GameConfig.DIMENSION_X;i++){
			block = (Block)Instantiate(Block_link);
			block.transform.parent = blocksHolder.transform;
			block.Game = this;
			block.init(i, 0, (int)GameConfig.BLOCK_COLOURS[UnityEngine.Random.Range(0,block_num)], true);
			nextBlocks.Add(block);
		}
	}

	/// <summary>
	/// Shows and recolours the preview row, restarts the row countdown from now and polls
	/// onNextTime every 0.1 seconds.
	/// </summary>
	void generateNextBlocks(){
		for(int i=0;i<GameConfig.DIMENSION_X;i++){
			(nextBlocks[i] as Block).visible = true;
			(nextBlocks[i] as Block).setColour((int)GameConfig.BLOCK_COLOURS[UnityEngine.Random.Range(0,block_num)]);
		}
		lastRowTime = Mathf.FloorToInt(Time.time * 1000);
		nextTimer.StartIntervalLoop("onNextTime" ,null, gameObject ,0.1f ,0);
	}
	public void onNextTime(){
		int time = Mathf.FloorToInt(Time.time * 1000);
		// Fraction of timePerRow elapsed since lastRowTime, capped at 1; with timePerRow 8000 and
		// 2000 ms elapsed the bar is at 0.25.
		float percent = (time - lastRowTime) / (timePerRow * 1.0f);
		if (percent > 1.0f) {
			percent = 1.0f;
		}
		timeBar.transform.localScale = new Vector3(percent ,1 ,1);
		// During a clear the bar keeps moving, but the row is added only on the first poll after
		// the chain ends.
		if (isExploding) {
			return ;
		}
		if (percent >= 1.0f) {
			for( int i = 0;i < nextBlocks.Count;i++){
				(nextBlocks[i] as Block).visible = false;
			}
			// Stopping the poll before addRow keeps it from adding a second row during the slide.
			nextTimer.ClearInterval();
			addRow();
		}
	}
	/// <summary>
	/// Puts a row with the preview colours into the extra row DIMENSION_Y, locks every block for
	/// the slide, counts the row toward the level, then animates over BLOCK_ADDROWTIME milliseconds
	/// through onAddTime and finishes in onAddTimeCompleted.
	/// </summary>
	void addRow(){
		Block block;
		for(int i=0;i<GameConfig.DIMENSION_X;i++){
			block = (Block)Instantiate(Block_link);
			block.transform.parent = blocksHolder.transform;
			block.Game = this;
			block.init(i, GameConfig.DIMENSION_Y, (nextBlocks[i] as Block).colour , false);
			publicMethods.Set2AryBlock(blocks, GameConfig.DIMENSION_Y ,i, block ,false);
		}
		int j =0;
		for(int i=0;i<=GameConfig.DIMENSION_Y;i++){
			for(j=0;j<GameConfig.DIMENSION_X;j++){
				Block b = publicMethods.Get2AryBlock(blocks, i , j , false ,null);
				if(b==null)continue;
				b.setUnclickable();
			}
		}
		noOfRowsAdded++;
		if(noOfRowsAdded%GameConfig.LEVEL_ROWS==0){
			level +=1;
		}
		Control.Sound.PlaySound(GameConfig.AddRowClip,1.0f,0);
		addTimer.StartIntervalLoopInTimer("onAddTime" ,null,gameObject,
		                                  "onAddTimeCompleted",null ,GameConfig.BLOCK_ADDROWTIME / 1000.0f ,0);
	}

	public void onAddTime(Hashtable Para){
		float percent = (float)Para["Percent"];
		for(int i=0; i<GameConfig.DIMENSION_Y+1; i++){
			for(int j=0; j<GameConfig.DIMENSION_X; j++){
				Block b = publicMethods.Get2AryBlock(blocks, i , j , false ,null);
				if(b==null)continue;
				// Each block, the new row included, is drawn BLOCK_SIZE times Percent above its
				// row position; at Percent 0.5 each is half a block up.
				b.y = (GameConfig.BHOLD_OFF_Y + i * GameConfig.BLOCK_SIZE)
					 -  (GameConfig.BLOCK_SIZE * percent);
			}
		}
	}
	
	public void onAddTimeCompleted(){
		addTimer.ClearInterval();
		int i ,j;
		for(i=0; i<GameConfig.DIMENSION_Y+1; i++){
			for(j=0; j<GameConfig.DIMENSION_X; j++){
				Block b = publicMethods.Get2AryBlock(blocks, i , j , false ,null);
				if(b==null)continue;
				b.y = GameConfig.BHOLD_OFF_Y + i * GameConfig.BLOCK_SIZE - GameConfig.BLOCK_SIZE ;
			}
		}

		// If row 0 is occupied, the shift would push a block off the top, so the game ends here
		// without shifting.
		for(i=0; i<GameConfig.DIMENSION_X; i++){
			if( publicMethods.Get2AryBlock(blocks, 0 , i , false ,null) !=null ){
				gameOver();
				return ;
			}
		}
		// Copies row i + 1 into row i, moving every row up one index, then renumbers each block
		// and makes it clickable.
		for(i=0; i<GameConfig.DIMENSION_Y; i++){
			for(j=0; j<GameConfig.DIMENSION_X; j++){
				publicMethods.Set2AryBlock(blocks, i ,j ,  publicMethods.Get2AryBlock(blocks, i + 1 , j , false ,null) ,false);
				Block b = publicMethods.Get2AryBlock(blocks, i , j , false ,null);
				if(b==null)continue;
				b.indexX = j;
				b.indexY = i;
				b.setClickable();
			}
		}
		// The extra row is emptied, as its blocks now sit in row DIMENSION_Y - 1.
		for(j=0; j<GameConfig.DIMENSION_X; j++){
			publicMethods.Set2AryBlock(blocks, GameConfig.DIMENSION_Y ,j ,  null ,false);
		}
		generateNextBlocks();
	}

	//特效函数
	public void ShowExplision(int id,float xx,float yy){
		// Spawns effect prefab id at world position (xx, yy) under this page on the Effect sorting
		// layer.
		GameObject obj = (GameObject)Instantiate( Exp_link[id] ,
		                            new Vector3(xx,yy,0) ,Quaternion.identity);
		obj.transform.parent = transform;
		obj.renderer.sortingLayerName = "Effect" ;//设置层级
	}
	/// <summary>
	/// 炸弹爆炸效果
	/// </summary>
	public void ShowBombExplision(float xx,float yy){
		MeshRenderer BombEffect = (MeshRenderer)Instantiate(BombExplosion ,
		                            new Vector3(xx,yy,0) ,Quaternion.identity);
		BombEffect.transform.parent = transform;
		BombEffect.renderer.sortingLayerName = "Effect" ;//设置层级
	}
	/// <summary>
	/// 行 清除横排、竖排
	/// </summary>
	public void ShowRowExp(int Type,float xx, float yy){
		// Type is passed straight to the effect's init.
		Effect_RowBomb rowbomb = (Effect_RowBomb)Instantiate(RowBomb_link);
		rowbomb.transform.parent = transform;
		rowbomb.transform.position = new Vector3(xx ,yy , 0);
		rowbomb.init(Type);
	}

	public void ShowPopScore(Vector3 pos,int score){
		PopScore_style ps = (PopScore_style) Instantiate(PopScore_link);
		ps.transform.parent = transform;
		ps.transform.position = new Vector3(pos.x,pos.y,pos.z);
		ps.init(score);
	}
	/// <summary>
	/// A plain block clears its same-coloured group if it has at least BLOCK_MINGROUPSIZE members,
	/// scoring SCORE_GROUP plus SCORE_EXTRA per extra block; a bonus block clears its pattern for
	/// SCORE_BOMB. Blocks are removed at once, the grid is locked, and 0.1 seconds later
	/// onExplodeTime starts the fall.
	/// </summary>
	public void blockClicked(Block block){
		ArrayList group;
		int explodeScore = 0;
		int extraSize= 0;
		int i,j;
		int indexX = block.indexX;
		int indexY = block.indexY;
		bool isbouns = block.isBouns;
		if( !isbouns ){
			group = getGroup(block);
			// Too small a group only plays the error sound; nothing changes and isExploding stays
			// false.
			if(group.Count < GameConfig.BLOCK_MINGROUPSIZE ){
				Control.Sound.PlaySound(GameConfig.ErrorClip,1.0f,0);
				return;
			}
			extraSize = group.Count - GameConfig.BLOCK_MINGROUPSIZE;
			// With BLOCK_MINGROUPSIZE 3, SCORE_GROUP 50 and SCORE_EXTRA 10, a group of 5 would
			// score 50 + 2 * 10 = 70.
			explodeScore = GameConfig.SCORE_GROUP + extraSize * GameConfig.SCORE_EXTRA;
		} else {
			// Each bomb pattern includes the clicked bomb, so it is removed with the rest; an
			// unknown bonus colour clears nothing but still scores and runs the chain.
			if(block.colour == GameConfig.Bomb_Color){//如果是炸弹
				group = getExplodeGroup(block);
				Control.Sound.PlaySound(GameConfig.BombClip,1.0f,0);
			} else if(block.colour == GameConfig.RowBomb_Color){
				group = getExplopeRowBomb(block);
				Control.Sound.PlaySound(GameConfig.rowBombClip,1.0f,0);
			} else if(block.colour == GameConfig.ColBomb_Color){
				group = getExplopeColBomb(block);
				Control.Sound.PlaySound(GameConfig.rowBombClip,1.0f,0);
			} else {
				group = new ArrayList();
				print ("error=================================");
			}
			explodeScore = GameConfig.SCORE_BOMB;
		}
		ShowPopScore(block.transform.position,explodeScore);
		score += explodeScore;
		// From here until resumeControl, onNextTime adds no row.
		isExploding = true;
		//消除
		for(i=0;i<group.Count;i++){
			Block b = group[i] as Block;
			if(!isbouns){
				// The clicked block becomes a bomb instead of being removed when the group reaches
				// BLOCK_BOMBRCGROUPSIZE, or, from BLOCK_BOMBMINSIZE, when a draw of 0 to 9 gives 7
				// or more, three chances in ten; only the draw on the clicked block's pass counts.
				if(group.Count >= GameConfig.BLOCK_BOMBRCGROUPSIZE ||
				   (group.Count >= GameConfig.BLOCK_BOMBMINSIZE && UnityEngine.Random.Range(0,10)>=7)){
					if(b.indexX == indexX && b.indexY == indexY){
						Control.Sound.PlaySound(GameConfig.BounsClip,1.0f,0);
						// A group of BLOCK_BOMBGROUPSIZE or more makes a Bomb_Color bomb;
						// otherwise a draw of 6 to 9, four in ten, makes a column bomb and the
						// rest a row bomb.
						if(group.Count >= GameConfig.BLOCK_BOMBGROUPSIZE){
							(group[i] as Block).setBomb(GameConfig.Bomb_Color);
						}else if(UnityEngine.Random.Range(0,10)>5){
							(group[i] as Block).setBomb(GameConfig.ColBomb_Color);
						}else{
							(group[i] as Block).setBomb(GameConfig.RowBomb_Color);
						}
						// Skipping removal leaves the new bomb in its cell.
						continue;
					}
				}
			}
			// The cell goes null before Dispose, so checkFall sees it as empty.
			publicMethods.Set2AryBlock(blocks, b.indexY, b.indexX, null ,false);
			b.Dispose();
		}
		// Locks rows 0 to DIMENSION_Y - 1; the extra row is empty outside a row slide.
		for(i=0; i<GameConfig.DIMENSION_Y; i++){
			for(j=0; j<GameConfig.DIMENSION_X; j++){
				Block b = publicMethods.Get2AryBlock(blocks, i , j , false ,null);
				if(b==null)continue;
				b.setUnclickable();
			}
		}
		Control.Sound.PlaySound(GameConfig.CrushClip,0.8f,0);
		explodeTimer.StartIntervalOneTime("onExplodeTime",null,gameObject,0.1f ,0);
	}
	/// <summary>
	/// Runs once, 0.1 seconds after a clear, and hands over to checkFall.
	/// </summary>
	public void onExplodeTime(){
		explodeTimer.ClearInterval();
		checkFall();
	}
	/// <summary>
	/// 格子是否掉落
	/// </summary>
	void checkFall(){
		// Scans each column from the bottom row in play upward, counting empty cells; a block with
		// k empty cells below it leaves the grid with targetY k rows lower. With DIMENSION_Y 10,
		// rows 8 and 9 empty and a block in row 7, that block gets targetY 9.
		int emptyGrids = 0;
		int i,j ;
		fallingBlocks = new ArrayList();
		for(i=0; i<GameConfig.DIMENSION_X; i++){
			emptyGrids = 0;
			for(j=GameConfig.DIMENSION_Y-1; j>=0; j--){
				Block b = publicMethods.Get2AryBlock(blocks, j , i , false ,null);
				if(b==null){
					emptyGrids++;
				}else{
					if(emptyGrids>0){
						b.targetY = j + emptyGrids;
						fallingBlocks.Add(b);
						publicMethods.Set2AryBlock(blocks, j , i , null ,false);
					}
				}
			}
		}
		// With nothing to fall it goes straight to checkMerge; otherwise onFallTime runs every
		// 0.02 seconds.
		if(fallingBlocks.Count==0){
			checkMerge();
		}else{
			startFallTime = Mathf.FloorToInt(Time.time * 1000);
			fallTimer.StartIntervalLoop("onFallTime" ,null ,gameObject ,
			                                0.02f ,0);
		}
	}
	/// <summary>
	/// 格子掉落中
	/// </summary>
	public void onFallTime(){
		int time = Mathf.FloorToInt(Time.time * 1000);
		int duration = time - startFallTime;
		// Distance follows a t squared over 2 with t turned from milliseconds to seconds; with
		// BLOCK_FALLACCELERATION 2000, after 500 ms that is 2000 * 0.25 / 2 = 250.
		float falldist = GameConfig.BLOCK_FALLACCELERATION * duration * duration / 1000000.0f / 2.0f;
		for(int i=0; i<fallingBlocks.Count; i++){
			Block b = fallingBlocks[i] as Block;
			// Every falling block moves the same distance from its old row, so all fall together
			// and land at different times.
			b.y = GameConfig.BHOLD_OFF_Y + b.indexY * GameConfig.BLOCK_SIZE + falldist;
			
			int destY = GameConfig.BHOLD_OFF_Y + b.targetY * GameConfig.BLOCK_SIZE;
			// A landed block snaps to its target, returns to the grid and leaves the list; i--
			// keeps the next entry from being skipped.
			if(b.y >= destY){
				b.y = destY;
				publicMethods.Set2AryBlock(blocks, b.targetY , b.indexX ,b ,false);
				b.indexY = b.targetY;
				fallingBlocks.RemoveAt(i);
				i--;
			}
		}
		
		if(fallingBlocks.Count == 0){
			fallTimer.ClearInterval();
			checkMerge();
		}
		
	}

	/// <summary>
	/// 释放控制权
	/// </summary>
	void resumeControl(){
		// Ends the clear chain: rows may be added again and every block in play can be clicked.
		isExploding = false;
		for(int i=0; i<GameConfig.DIMENSION_Y; i++){
			for(int j=0; j<GameConfig.DIMENSION_X; j++){
				Block b = publicMethods.Get2AryBlock(blocks, i , j , false ,null);
				if(b==null)continue;
				b.setClickable();
			}
		}
	}

	/// <summary>
	/// 定义合并游戏块
	/// </summary>
	void checkMerge(){
		// Closes empty columns by sliding occupied ones together. A column counts as empty when
		// its bottom cell in play is empty, which after the fall means the whole column is; the
		// packed columns start at leftSize, about half the free width from the left, kept within
		// the old span.
		int indexStart = 0;
		int indexEnd = 0;
		int dim = 0;
		int main = 0;
		int leftSize = 0;
		int i,j;

		//最左边
		for(i=0; i<GameConfig.DIMENSION_X; i++){
			if(publicMethods.Get2AryBlock(blocks, GameConfig.DIMENSION_Y - 1 , i , false ,null) != null){
				break;
			}
		}
		// indexStart is the first occupied column, or DIMENSION_X if none; indexEnd is the last,
		// or -1.
		indexStart = i;
		//最右边
		for(i = GameConfig.DIMENSION_X - 1;i>= 0;i--){
			if(publicMethods.Get2AryBlock(blocks, GameConfig.DIMENSION_Y - 1 , i , false ,null) != null){
				break;
			}
		}
		indexEnd = i;

		for(i = indexStart; i<= indexEnd; i++){
			if(publicMethods.Get2AryBlock(blocks, GameConfig.DIMENSION_Y - 1 , i , false ,null) != null){
				continue;
			}
			dim++;
		}
		// No gaps, an empty bottom row included, means nothing moves.
		if(dim == 0){
			resumeControl();
			return;
		}
		// main is the number of occupied columns: the span indexEnd - indexStart + 1 less the
		// gaps.
		main = GameConfig.DIMENSION_X - dim - indexStart - (GameConfig.DIMENSION_X-1-indexEnd);
		// With DIMENSION_X 8 and columns 0, 1 and 5 occupied, dim and main are both 3, leftSize is
		// floor(5 / 2) = 2, and both clamps keep it at 2.
		leftSize = (int)Mathf.Floor((GameConfig.DIMENSION_X - main) / 2.0f);
		if(leftSize < indexStart){
			leftSize = indexStart;
		}
		if(leftSize + main -1  > indexEnd){
			leftSize = indexEnd - main + 1;
		}
		mergingBlocks = new ArrayList();
		int index = 0;
		// index counts empty columns seen so far, so each occupied column goes to leftSize plus
		// the occupied columns left of it; in the example columns 0, 1 and 5 go to 2, 3 and 4.
		for(i=0; i<GameConfig.DIMENSION_X; i++){
			if(publicMethods.Get2AryBlock(blocks, GameConfig.DIMENSION_Y - 1 , i , false ,null) == null){
				index++;
				continue;
			}
			int distance = leftSize - index;
			// Columns already in place stay in the grid and out of mergingBlocks.
			if(distance == 0)continue;
			for(j=0; j<GameConfig.DIMENSION_Y; j++){
				Block b = publicMethods.Get2AryBlock(blocks, j , i , false ,null);
				if(b==null)continue;
				b.targetX = i + distance;
				mergingBlocks.Add(b);
				publicMethods.Set2AryBlock(blocks, j , i , null ,false);
			}
		}
		startMergeTime = Mathf.FloorToInt(Time.time * 1000);
		mergeTimer.StartIntervalLoop("onMergeTime" ,null ,gameObject ,
		                            0.02f , 0);
	}
	public void onMergeTime(){
		int time = Mathf.FloorToInt(Time.time * 1000);
		int duration = time - startMergeTime;
		// Each block slides at BLOCK_MERGESPEED units per second from its own column toward
		// targetX and snaps into the grid once it reaches or passes it; when all have arrived,
		// control is released.
		for(int i=0;i<mergingBlocks.Count; i++){
			Block b = mergingBlocks[i] as Block;
			if(b.indexX < b.targetX){
				b.x = GameConfig.BHOLD_OFF_X + b.indexX * GameConfig.BLOCK_SIZE
						 + GameConfig.BLOCK_MERGESPEED * duration / 1000.0f;
				if(b.x >= GameConfig.BHOLD_OFF_X + b.targetX * GameConfig.BLOCK_SIZE){
					b.x = GameConfig.BHOLD_OFF_X + b.targetX * GameConfig.BLOCK_SIZE;
					publicMethods.Set2AryBlock(blocks, b.indexY , b.targetX , b ,false);
					b.indexX = b.targetX;
					mergingBlocks.RemoveAt(i);
					i--;
				}
			}else{
				b.x = GameConfig.BHOLD_OFF_X + b.indexX * GameConfig.BLOCK_SIZE
					- GameConfig.BLOCK_MERGESPEED * duration / 1000.0f;
				if(b.x <= GameConfig.BHOLD_OFF_X + b.targetX * GameConfig.BLOCK_SIZE){
					b.x = GameConfig.BHOLD_OFF_X + b.targetX * GameConfig.BLOCK_SIZE;
					publicMethods.Set2AryBlock(blocks, b.indexY , b.targetX , b ,false);
					b.indexX = b.targetX;
					mergingBlocks.RemoveAt(i);
					i--;
				}
			}
		}
		if(mergingBlocks.Count == 0){
			mergeTimer.ClearInterval();
			resumeControl();
		}
	}

	//竖行清除
	ArrayList getExplopeColBomb(Block block){
		// Every block in the clicked column among the rows in play.
		ArrayList group = new ArrayList();
		int indexX = block.indexX;
		for(int i=0;i<GameConfig.DIMENSION_Y;i++){
			Block b = publicMethods.Get2AryBlock(blocks, i , indexX , false, null);
			if(b!=null)
				group.Add(b);
		}
		return group;
	}
	/// <summary>
	/// 横行消除
	/// </summary>
	ArrayList getExplopeRowBomb(Block block){
		// Every block in the clicked row.
		ArrayList group = new ArrayList();
		int indexY = block.indexY;
		for(int i=0;i<GameConfig.DIMENSION_X;i++){
			Block b = publicMethods.Get2AryBlock(blocks, indexY , i , false, null);
			if(b!=null)
				group.Add(b);
		}
		return group;
	}
	//炸弹消除
	ArrayList getExplodeGroup(Block block){
		//炸弹爆炸后的效果
		ArrayList group = new ArrayList();
		// Blocks inside the grid within BLOCK_BOMBEXPLODERADIUS steps of the bomb, counting rows
		// plus columns; a radius of 2 covers up to 13 cells.
		int indexY = block.indexY;
		int indexX = block.indexX;
		for(int i=indexY - GameConfig.BLOCK_BOMBEXPLODERADIUS;i<= indexY + GameConfig.BLOCK_BOMBEXPLODERADIUS;i++){
			//限制范围在	面板内 && 只有内圈
			if(i<0 || i>=GameConfig.DIMENSION_Y) continue;
			for(int j=indexX - GameConfig.BLOCK_BOMBEXPLODERADIUS;j<= indexX + GameConfig.BLOCK_BOMBEXPLODERADIUS;j++){
				//限制范围在	面板内 && 只有内圈
				if(j<0 || j>=GameConfig.DIMENSION_X) continue;
				if( Mathf.Abs(i - indexY) + Mathf.Abs(j - indexX) > GameConfig.BLOCK_BOMBEXPLODERADIUS ) continue;
				if( publicMethods.Get2AryBlock(blocks, i , j , false , null) == null)continue;
				group.Add(publicMethods.Get2AryBlock(blocks, i , j , false , null));
			}
		}
		return group;
	}
	//BFS思想
	ArrayList getGroup(Block block){
		// Gathers the connected same-coloured, non-bonus blocks by expanding from the newest
		// members; getBlockIsInGroup keeps each block to one entry, and the loop ends once a pass
		// adds nothing.
		ArrayList group = new ArrayList();
		group.Add(block);
		int start = 0;
		int end = 1;
		while(start < group.Count){
			end = group.Count;
			
			for(int i= start;i < group.Count; i++ ){
				ArrayList adjBlocks = getAdjacentSameColouredBlocks(group[i] as Block );
				for(int j=0;j<adjBlocks.Count;j++){
					if(getBlockIsInGroup(adjBlocks[j] as Block, group)) continue;
					group.Add(adjBlocks[j]);
				}
			}
			start = end;
		}
		return group;

	}
	/// <summary>
	/// 获取 相邻的 相同的方块
	/// </summary>
	ArrayList getAdjacentSameColouredBlocks( Block block ){
		// Checks the four neighbours for a non-bonus block of the same colour; the row bound stops
		// at DIMENSION_Y - 1, so the extra row is never joined.
		ArrayList adj = new ArrayList();
		int colour = block.colour;
		int indexY = block.indexY;
		int indexX = block.indexX;
		Block b ;
		if(indexY > 0){
			b = publicMethods.Get2AryBlock(blocks, indexY - 1 , indexX , false ,null);
			if(b!=null && !b.isBouns && b.colour == colour){
				adj.Add(b);
			}
		}
		if(indexY < GameConfig.DIMENSION_Y - 1){
			b = publicMethods.Get2AryBlock(blocks, indexY + 1 , indexX , false ,null);
			if(b!=null && !b.isBouns && b.colour == colour){
				adj.Add(b);
			}
		}
		if(indexX > 0){
			b = publicMethods.Get2AryBlock(blocks, indexY  , indexX - 1, false ,null);
			if(b!=null && !b.isBouns && b.colour == colour){
				adj.Add(b);
			}
		}
		if(indexX < GameConfig.DIMENSION_X - 1){
			b = publicMethods.Get2AryBlock(blocks, indexY , indexX + 1 , false ,null);
			if(b!=null && !b.isBouns  && b.colour == colour){
				adj.Add(b);
			}
		}
		return adj;
	}
	/// <summary>
	/// 是否已分组
	/// </summary>
	bool getBlockIsInGroup(Block block, ArrayList group ){
		// Linear search by reference.
		for(int i=0; i<group.Count;i++){
			if(group[i] as Block == block){
				return true;
			}
		}
		return false;
	}
	//游戏结束
	public void gameOver(){
		// Drops every block, the extra row included, counting them in dropNums; the game-over
		// window waits for that many DropOneComplete calls.
		for(int i=0; i<=GameConfig.DIMENSION_Y; i++){
			for(int j=0; j<GameConfig.DIMENSION_X; j++){
				Block b = publicMethods.Get2AryBlock(blocks, i , j , false ,null);
				if(b == null)continue;
				dropNums++;
				b.Drop();
			}
		}
		Control.Sound.PlaySound(GameConfig.GameOverClip,1.0f,0);
	}


	/// <summary>
	/// 掉落一个格子完成
	/// </summary>
	public void DropOneComplete(){
		// showGameOverWins ignores calls once its window exists.
		dropNums--;
		if(dropNums <=0){
			showGameOverWins();
		}
	}

	private void showGameOverWins(){
		if(OverWins_Obj!=null) return;
		print("==================================showGameOverWins======");
		OverWins_Obj = (OverWins)Instantiate(OverWins_link);
		OverWins_Obj.transform.parent =transform;
		OverWins_Obj.Game = this;
		OverWins_Obj.init(score);
		GameData.ShowAd();
		// Past level 3, the rating prompt or showTuijianApp is picked with even odds, then an
		// interstitial is shown.
		if(level>3){
			int ia = UnityEngine.Random.Range(0, 10);
			if(ia < 5){
				ShowPopUpRate(false);
			}else{
				showTuijianApp(false);
			}
			GameData.ShowInterstitial();
		}
	}
	/// <summary>
	/// 清理游戏数据
	/// </summary>
	public void MenuHandle(){
		// Closes any open window, drops the game state and returns to the menu page.
		if(OverWins_Obj!=null){
			OverWins_Obj.Dispose();
			OverWins_Obj = null;
		}
		if(PauseWins_Obj!=null){
			PauseWins_Obj.Dispose();
			PauseWins_Obj = null;
		}
		clearData();
		Control.BackChangePage("menu");
	}
	/// <summary>
	/// 清理游戏数据
	/// </summary>
	private void clearData(){
		// Each timer is disposed without a null check, so this expects initGame to have created
		// them.
		blocks = null ;
		nextBlocks = null;
		fallingBlocks = null ;
		mergingBlocks = null ;
		
		nextTimer.Dispose();
		nextTimer = null;
		addTimer.Dispose();
		addTimer = null;
		explodeTimer.Dispose();
		explodeTimer = null;
		fallTimer.Dispose();
		fallTimer = null;
		mergeTimer.Dispose();
		mergeTimer = null;
	}
	/// <summary>
	/// 暂停游戏
	/// </summary>
	public void PauseHandle(){
		// Ignored while paused or once the game-over window is open. Pauses all five timers, hides
		// the grid and opens the pause window; past level 1 a rating prompt or showTuijianApp
		// follows with even odds, plus an interstitial.
		if(pauseBool){
			return ;
		}
		if(OverWins_Obj!=null) return;
		Control.Sound.PlaySound(GameConfig.BubbleClip,0.3f,0);
		PauseTimes = Mathf.FloorToInt(Time.time * 1000);
		pauseBool = true;
		nextTimer.PauseTimer();
		addTimer.PauseTimer();
		explodeTimer.PauseTimer();
		fallTimer.PauseTimer();
		mergeTimer.PauseTimer();
		Hide();
		ShowPausedWins();
		if(level>1){
			int ia = UnityEngine.Random.Range(0, 10);
			if(ia < 5){
				ShowPopUpRate(false);
			}else{
				showTuijianApp(false);
			}
			GameData.ShowInterstitial();
		}
	}
	/// <summary>
	/// 展示暂停界面
	/// </summary>
	private void ShowPausedWins(){
		PauseWins_Obj = (Pausewins)Instantiate(Pausewins_link) ;
		PauseWins_Obj.transform.parent =transform;
		PauseWins_Obj.Game = this;
		PauseWins_Obj.init();
		GameData.ShowAd();
	}
	/// <summary>
	/// 继续游戏
	/// </summary>
	public void ResumeHandle(){
		// Shifts lastRowTime by the paused time so the bar resumes where it stopped: lastRowTime
		// 10000, paused at 12000 and resumed at 20000 gives 18000, still 2000 ms elapsed.
		lastRowTime = lastRowTime + Mathf.FloorToInt(Time.time * 1000) - PauseTimes;
		GameData.HideAd();
		nextTimer.ResumeTimer();
		addTimer.ResumeTimer();
		explodeTimer.ResumeTimer();
		fallTimer.ResumeTimer();
		mergeTimer.ResumeTimer();
		PauseWins_Obj.Dispose();
		PauseWins_Obj = null;
		Show();
		pauseBool = false;
	}
	/// <summary>
	/// 隐藏游戏方块
	/// </summary>
	void Hide(){
		// Hides blocks in every row, the extra row included; the preview row is not in blocks and
		// stays as it is.
		for(int i=0; i<=GameConfig.DIMENSION_Y; i++){
			for(int j=0; j<GameConfig.DIMENSION_X; j++){
				Block b = publicMethods.Get2AryBlock(blocks, i , j , false ,null);
				if(b != null){
					b.visible = false;
				}
			}
		}
	}
	/// <summary>
	/// 显示游戏方块
	/// </summary>
	void Show(){
		for(int i=0; i<=GameConfig.DIMENSION_Y; i++){
			for(int j=0; j<GameConfig.DIMENSION_X; j++){
				Block b = publicMethods.Get2AryBlock(blocks, i , j , false ,null);
				if(b != null){
					b.visible = true;
				}
			}
		}
	}
	/// <summary>
	/// 保存最高纪录
	/// </summary>
	public void SaveHighScore(){
		// Writes only when the score beats the stored value.
		if(score > GameData.getHighScore()){
			GameData.saveHighSore(score,true);
		}
	}
	/// <summary>
	/// 保存最高纪录 监听游戏暂停
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		// Unity calls this on pausing and on resuming; both save the high score.
		SaveHighScore();
	}

	//游戏最高纪录
	private void showNewRecord(){
		// Runs the record badge: a 0.6 second grow from 0.1 scale, then ShowNewScordWindows
		// shrinks it to nothing after 0.2 seconds and CloseNewScordWindows destroys it, with the
		// Animator passed through oncompleteparams.
		Control.Sound.PlaySound(GameConfig.HighScoreClip,1.0f,0);
		newRecord = true;
		Animator rcds = (Animator)Instantiate(record_link);
		rcds.transform.parent = transform;
		iTween.ScaleFrom(rcds.gameObject,  iTween.Hash(
							"scale",new Vector3(0.1f,0.1f,0.1f) ,
							"easeType", "easeOutBack"  ,
							"oncomplete","ShowNewScordWindows" ,
							"oncompletetarget" , gameObject , 
							"oncompleteparams" , rcds ,
							"time",0.6f
							));
	}
	/// <summary>
	/// Second step of the record animation, called by iTween with the badge instance.
	/// </summary>
	public void ShowNewScordWindows(UnityEngine.Object para){
		if(para!=null){
			Animator animation = para as Animator;
			iTween.ScaleTo(animation.gameObject,  iTween.Hash(
				"scale",new Vector3(0f,0f,0f) ,
				"easeType", "easeInBack"  ,
				"oncomplete","CloseNewScordWindows" ,
				"oncompletetarget" , gameObject , 
				"oncompleteparams" , animation ,
				"delay",0.2f,
				"time",0.6f
				));
		}
	}
	/// <summary>
	/// Last step: destroys the badge object.
	/// </summary>
	public void CloseNewScordWindows(UnityEngine.Object para){
		if(para!=null){
			Animator animation = para as Animator;
			Destroy(animation.gameObject);
		}
	}
	/// <summary>
	/// 游戏场景 销毁
	/// </summary>
	public  void Dispose(){
		// Pauses the music before the base teardown, then destroys this page's object.
		Control.Music.Pause();
		base.Dispose();
		Destroy(gameObject);
	}

}
