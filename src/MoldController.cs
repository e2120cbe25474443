/*
 * Drives one tappable mold sprite through a pop, wait-for-tap and defeat cycle, based on a shared
 * GamePlantMoldData record whose state field the controller reads and rewrites each frame.
 * SetGamePlantMoldData and SetMoldPositionGroupData must be supplied before RefreshMoldAnimation
 * runs on a valid type, because it reads both to pick the UV cell and the position. Each tap
 * removes one hit point, fades the body by the remaining HP ratio and plays a one-shot effect; at
 * zero HP the scene is told through DefeatMold, and later through CheckNextMold once the effect
 * finishes.
 */
using UnityEngine;

public class MoldController : FrameworkComponent
{
    public SsSprite spriteBody;
    public SsSprite spriteEffect;

    public float alpha;

    /// <summary>
    /// Used for types 0, 1 and 4; moldBigAniamtion is used for types 2 and 3.
    /// </summary>
    public SsAnimation moldNormalAniamtion;
    public SsAnimation moldBigAniamtion;

    /// <summary>
    /// Indexed by the mold type at the moment of the tap, so it needs an entry for every type in
    /// use.
    /// </summary>
    public SsAnimation[] effectAnimations;

    public int moldState;

    private ScenePlant scene;

    private GamePlantMoldData moldData;
    private PositionGroupData groupData;

    private const string POP_NAME = "MoldPop";
    private const string IDEL_NAME = "MoldIdel";

    private const float TEXTURE_WIDTH = 256.0f;
    private const float TEXTURE_HEIGHT = 256.0f;

    /// <summary>
    /// One row per mold type, as x, y, width and height in texture pixels; the x is shifted by
    /// index times width to reach a cell.
    /// </summary>
    private float[][] textureRect = new float[][]
    {
        new float[]{0.0f,0.0f,48.0f,48.0f},
        new float[]{0.0f,48.0f,48.0f,48.0f},
        new float[]{144.0f,0.0f,96.0f,96.0f},
        new float[]{144.0f,0.0f,96.0f,96.0f},
        new float[]{0.0f,96.0f,48.0f,48.0f}
    };

    private enum State
    {
        WaitPop,
        PlayingPop,
        WaitTouch,
    }

    /// <summary>
    /// Only the alpha of this color changes, so each vertex color stays black, with its opacity
    /// following the HP ratio.
    /// </summary>
    private Color color = Color.black;

    /// <summary>
    /// Reused buffer of four corners in the order top-left, top-right, bottom-right, bottom-left.
    /// </summary>
    Vector2[] uvsPart = new Vector2[4];

    public void StartPop() {
        if (animation != null)
        {
            SsPart part = spriteBody.GetPart("part 1");
            // A negative type means no mold, so it and a missing "part 1" both fall through to
            // hiding the body and turning input off.
            if (moldData != null && moldData.type >= 0 && part != null) {
                moldData.state = GamePlantMoldData.State.PlayingPop;
                animation.Rewind(POP_NAME);
                animation.Play(POP_NAME);
                RefreshMoldAnimation();
            } else {
                if (moldData != null)
                {
                    moldData.state = GamePlantMoldData.State.WaitPop;
                }
                spriteBody.renderer.enabled = false;
                inputEnabled = false;
            }
        }
    }

    public void SetPlantScene(ScenePlant _scene) {
        scene = _scene;
    }

    /// <summary>
    /// Restores display from saved state: a mold caught mid-pop skips its pop and goes straight to
    /// idle and WaitTouch, so reloads never replay the pop.
    /// </summary>
    public void SetGamePlantMoldData(GamePlantMoldData data)
    {
        moldData = data;

        //初期渲染
        switch(moldData.state)
        {
            case GamePlantMoldData.State.WaitPop:
                base.gameObject.animation.Stop(POP_NAME);
                base.gameObject.animation.Stop(IDEL_NAME);
                spriteBody.renderer.enabled = false;
                spriteEffect.renderer.enabled = false;
                inputEnabled = false;
                break;
            case GamePlantMoldData.State.PlayingPop:
                base.gameObject.animation.Stop(POP_NAME);
                base.gameObject.animation.Rewind(IDEL_NAME);
                base.gameObject.animation.Play(IDEL_NAME);
                moldData.state = GamePlantMoldData.State.WaitTouch;
                spriteBody.renderer.enabled = true;
                inputEnabled = true;
                break;
            case GamePlantMoldData.State.WaitTouch:
                base.gameObject.animation.Stop(POP_NAME);
                base.gameObject.animation.Rewind(IDEL_NAME);
                base.gameObject.animation.Play(IDEL_NAME);
                spriteBody.renderer.enabled = true;
                inputEnabled = true;
                break;
        }
        RefreshMoldAnimation();
    }

    public void SetMoldPositionGroupData(PositionGroupData _groupData)
    {
        groupData = _groupData;
    }

    public void SetMoldPosition(Vector3 pos)
    {
        transform.localPosition = pos;
    }


    /// <summary>
    /// With moldData null, UpdateState and RefreshMoldAnimation do nothing until new data is set.
    /// </summary>
    public void Clear() {
        if (moldData != null)
        {
            moldData = null;
        }

        spriteBody.renderer.enabled = false;
        spriteEffect.renderer.enabled = false;
    }

    public void Pause() {
        spriteBody.Pause();
        spriteEffect.Pause();
        animation.Stop();
    }

    public void Restart() {
        spriteBody.Play();
        spriteEffect.Play();
        animation.Play();
    }


    /// <summary>
    /// Stays true from the tap until the effect's AnimationFinished callback hides the effect.
    /// </summary>
    public bool IsPlayingTouchEffect() {
        if (spriteEffect != null && spriteEffect.renderer.enabled) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Picks the body animation by type, maps the type's texture cell onto "part 1", applies HP
    /// alpha and moves the mold to its slot; a negative type hides and pauses the body instead.
    /// </summary>
    private void RefreshMoldAnimation()
    {

        if(moldData == null)
        {
            return;
        }

        if (moldData.type >= 0)
        {
            switch (moldData.type)
            {
                case 0:
                case 1:
                case 4:
                    spriteBody.Animation = moldNormalAniamtion;
                    break;
                case 2:
                case 3:
                    spriteBody.Animation = moldBigAniamtion;
                    break;
            }

            SsPart part = spriteBody.GetPart("part 1");
            spriteBody._uvChanged = true;

            // Example: type 0, index 1 gives x = 0 + 1 * 48 = 48, y = 0, and a 48 by 48 cell.
            float textureX = textureRect[moldData.type][0] + (moldData.index * textureRect[moldData.type][2]);
            float textureY = textureRect[moldData.type][1];
            float width = textureRect[moldData.type][2];
            float height = textureRect[moldData.type][3];
            // V is flipped because texture rows count down from the top; for that cell u runs
            // 48/256 = 0.1875 to 96/256 = 0.375 and v from 1 to 1 - 48/256 = 0.8125.
            uvsPart[0].x = uvsPart[3].x = textureX / TEXTURE_WIDTH; //left
            uvsPart[0].y = uvsPart[1].y = 1 - (textureY / TEXTURE_HEIGHT); //up
            uvsPart[1].x = uvsPart[2].x = (textureX + width) / TEXTURE_WIDTH; //right
            uvsPart[2].y = uvsPart[3].y = 1 - ((textureY + height) / TEXTURE_HEIGHT); //bottom
            part._res.UVs = uvsPart;

            // Rewinding to frame 0 and forcing UpdateAlways makes the new animation and UVs show
            // at once, not on the next scheduled update.
            spriteBody.Pause();
            spriteBody.AnimFrame = 0.0f;

            spriteBody.UpdateAlways();

            spriteBody.Play();

            spriteBody.renderer.enabled = true;

            //モグラの表示

            //HP割合を算出
            alpha = moldData.currentHp / (float)moldData.maxHp;
            // Example: 3 of 4 HP gives alpha 0.75, so the body fades as it takes damage.
            UpdateOverrideAlpha();

            //表示位置
            int positionIndex = moldData.GetPositionIndex();
            Vector3 pos;
            pos.x = groupData.positions[positionIndex].x;
            pos.y = groupData.positions[positionIndex].y;
            // Higher index gives a smaller z, so molds with different indices sit at distinct
            // depths.
            pos.z = -1 * moldData.index;
            gameObject.transform.localPosition = pos;
        }
        else
        {
            spriteBody.renderer.enabled = false;
            spriteBody.AnimFrame = 0.0f;
            spriteBody.Pause();
        }
    }

    /// <summary>
    /// Runs every frame from Update, so a new alpha set by a tap shows on the next frame.
    /// </summary>
    private void UpdateOverrideAlpha()
    {
        if (spriteBody != null)
        {
            for(int i = 0; i < spriteBody._colors.Length; i++)
            {
                color.a = alpha;
                spriteBody._colors[i] = color;
            }
            
            //再描画
            spriteBody.Pause();
            spriteBody._colorChanged = true;
            spriteBody.UpdateAlways();
            spriteBody.Play();
        }
    }

    /// <summary>
    /// Advances the shared state: StartPop begins the pop, and PlayingPop turns into WaitTouch with
    /// input enabled only once the pop clip stops playing.
    /// </summary>
    private void UpdateState()
    {
        if (moldData != null)
        {
            switch (moldData.state)
            {
                case GamePlantMoldData.State.StartPop:
                    StartPop();
                    // Set after StartPop, so input stays off even when StartPop found a valid
                    // mold.
                    inputEnabled = false;
                    break;
                case GamePlantMoldData.State.PlayingPop:
                    if (!animation.IsPlaying(POP_NAME))
                    {
                        moldData.state = GamePlantMoldData.State.WaitTouch;
                        inputEnabled = true;
                    }
                    break;
                case GamePlantMoldData.State.WaitTouch:
                    break;
            }
        }
    }

    /// <summary>
    /// Only a fresh left press counts, and only while HP is above zero, so taps during the defeat
    /// effect are ignored.
    /// </summary>
    public override void OnHitInputUI(Vector3 pos, GameObject obj) {
        if (Input.GetMouseButtonDown(0) && moldData != null) {
            if(moldData.currentHp > 0)
            {
                // Kept because a defeat sets type to -1 before the effect is picked.
                int oldType = moldData.type;

                //1ダメージ与える
                moldData.currentHp--;

                // The state is not moved to WaitPop here; that waits for the effect to finish.
                if (moldData.currentHp <= 0)
                {
                    //もぐら消滅
                    spriteBody.renderer.enabled = false;
                    moldData.currentHp = 0;
                    moldData.type = -1;
                    inputEnabled = false;

                    scene.DefeatMold();
                }else
                {
                    SoundManager.PlaySE(15);
                }

                //HP割合を算出
                alpha = moldData.currentHp / (float)moldData.maxHp;

                //エフェクトの再生
                if (spriteEffect != null)
                {
                    spriteEffect.Animation = effectAnimations[oldType];
                    spriteEffect.renderer.enabled = true;
                    spriteEffect.AnimFrame = 0.0f;
                    spriteEffect.PlayCount = 1;
                    // Reads moldData when the effect ends, so the defeat branch there sees the HP
                    // left after the last tap.
                    spriteEffect.AnimationFinished = delegate(SsSprite sprite) {
                        //非表示
                        spriteEffect.renderer.enabled = false;

                        if(moldData.currentHp <= 0)
                        {
                            //もぐらの消滅&取得(click_se)
                            moldData.state = GamePlantMoldData.State.WaitPop;
                            scene.CheckNextMold();
                            
                            SoundManager.PlaySE(16);
                        }
                        
                    };
                    spriteEffect.Play();
                }
            }
        }
    }

    /// <summary>
    /// Draws whatever data was set before the first frame; without moldData it does nothing.
    /// </summary>
    void Start()
    {
        RefreshMoldAnimation();
    }

    // Update is called once per frame
    private void Update()
    {
        UpdateState();
        UpdateOverrideAlpha();
    }
}
