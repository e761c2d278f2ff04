/*
 * Places and animates a direction indicator. The position-only showIndicator classifies a world
 * point against the screen centre and corners from Native2dScreenUtil, picks a Direction and
 * nudges the point by 0.1. The Direction overload then names the object, rotates it by a fixed
 * angle for that direction and starts an endless DOTween bob away from the point and back.
 */
using DG.Tweening;
using UnityEngine;

public class ToolTips : MonoBehaviour {

    /*
		提示方向
	 */
    public enum Direction{
		/// <summary>
		/// The Direction overload maps these to z rotations in 45-degree steps from FACE_BOTTOM at
		/// 0: BOTTOM_RIGHT 45, RIGHT 90, TOP_RIGHT 135, TOP 180, TOP_LEFT 225, LEFT 270 and
		/// BOTTOM_LEFT 315. FACE_DEFAULT has no angle of its own.
		/// </summary>
		FACE_DEFAULT=0, //面向屏幕,就是无法定位的时候，默认只有一个图标
		FACE_TOP = 1,
		FACE_BOTTOM = 2,
		FACE_LEFT = 3,
		FACE_RIGHT = 4,
		FACE_TOP_RIGHT = 5,
		FACE_BOTTOM_RIGHT = 6,
		FACE_BOTTOM_LEFT = 7,
		FACE_TOP_LEFT = 8,
	};


	// Use this for initialization
	void Start () {
	}

    /*
        显示工具指示图标
        pos为世界坐标
    */
    public void showIndicator(Vector3 pos,string name)
    {
        //判断方向
        //获取屏幕中心位置
        Vector3 center = Native2dScreenUtil.GetScreenCenter();
        //获取屏幕左上角位置
        Vector3 topLeft = Native2dScreenUtil.GetScreenTopLeft();
        //获取屏幕右下角位置
        Vector3 bottomRight = Native2dScreenUtil.GetScreenBottomRight();
        // Every branch below reassigns dire, so this overload never yields FACE_DEFAULT, FACE_TOP
        // or FACE_BOTTOM.
        Direction dire = Direction.FACE_DEFAULT;
        Vector3 pos2 = pos;
        //定义方向标识的偏移量0.1
        float offset = 0.1f;
        //计算方向
        if (pos.x < topLeft.x * 0.25f + center.x * 0.75f || pos.x > bottomRight.x * 0.75f + center.x * 0.25f
        || pos.y > topLeft.y * 0.75f + center.y * 0.25f
        || pos.y < bottomRight.y * 0.75f + center.y * 0.25f)
        {
            // The test above marks an outer band. With centre x at 0 and edges at ±4, it holds
            // when x < -1 or x > 3, because the left bound sits a quarter of the way out and the
            // right bound three quarters. Both vertical bounds sit three quarters of the way
            // toward the top and bottom. In that band the direction is named after the point's own
            // side, and the point is nudged back toward the centre.
            if (pos.x < center.x)
            {
                // A point within 0.01 of the centre's y counts as level and gets a purely
                // horizontal direction.
                if (pos.y > center.y - 0.01f && pos.y < center.y + 0.01f)
                {
                    dire = Direction.FACE_LEFT;
                    pos2.x += offset;
                }
                else if (pos.y > center.y)
                {
                    dire = Direction.FACE_TOP_LEFT;
                    pos2.x += offset;
                    pos2.y -= offset;
                }
                else
                {
                    dire = Direction.FACE_BOTTOM_LEFT;
                    pos2.x += offset;
                    pos2.y += offset;
                }
            }
            else
            {
                if (pos.y > center.y - 0.01f && pos.y < center.y + 0.01f)
                {
                    dire = Direction.FACE_RIGHT;
                    pos2.x -= offset;
                }
                else if (pos.y > center.y)
                {
                    dire = Direction.FACE_TOP_RIGHT;
                    pos2.x -= offset;
                    pos2.y -= offset;
                }
                else
                {
                    dire = Direction.FACE_BOTTOM_RIGHT;
                    pos2.x -= offset;
                    pos2.y += offset;
                }
            }
        }
        else
        {
            // Inside the band the directions are mirrored: a point left of centre gets a
            // right-facing direction and is nudged further out, by the same 0.1.
            if (pos.x < center.x)
            {
                if (pos.y > center.y - 0.01f && pos.y < center.y + 0.01f)
                {
                    dire = Direction.FACE_RIGHT;
                    pos2.x -= offset;
                }
                else if (pos.y > center.y)
                {
                    dire = Direction.FACE_BOTTOM_RIGHT;
                    pos2.x -= offset;
                    pos2.y += offset;
                }
                else
                {
                    dire = Direction.FACE_TOP_RIGHT;
                    pos2.x -= offset;
                    pos2.y -= offset;
                }
            }
            else
            {
                if (pos.y > center.y - 0.01f && pos.y < center.y + 0.01f)
                {
                    dire = Direction.FACE_LEFT;
                    pos2.x += offset;
                }
                else if (pos.y > center.y)
                {
                    dire = Direction.FACE_BOTTOM_LEFT;
                    pos2.x += offset;
                    pos2.y += offset;
                }
                else
                {
                    dire = Direction.FACE_TOP_LEFT;
                    pos2.x += offset;
                    pos2.y -= offset;
                }
            }

        }
        // Uses the indicator's own z, so the later tween stays in its plane.
        pos2.z = this.transform.position.z;
        showIndicator(pos2, dire,name);
    }

    public void showIndicator(Vector3 pos, Direction dire,string name) {
        //先设置名字
        this.gameObject.name = name;
        //设置世界位置
        this.transform.position = pos;
        //定义方向
        Vector3 dir = pos;
        //定义旋转角度
        Vector3 angles = this.transform.rotation.eulerAngles;
        //定义方向的偏移量0.1
        float offset = 0.1f;
        //定义位移时间 0.25f
        float times = 0.25f;
        //根据方向设置旋转角度和坐标
        if (dire == Direction.FACE_BOTTOM)
        {
            angles = new Vector3(0, 0, 0);
            dir = new Vector3(pos.x, pos.y + offset, pos.z);
        }
        else if (dire == Direction.FACE_BOTTOM_RIGHT)
        {
            angles = new Vector3(0, 0, 45);
            dir = new Vector3(pos.x - offset, pos.y + offset, pos.z);
        }
        else if (dire == Direction.FACE_RIGHT)
        {
            angles = new Vector3(0, 0, 90);
			dir = new Vector3(pos.x - offset, pos.y, pos.z);
        }
        else if (dire == Direction.FACE_TOP_RIGHT)
        {
            angles = new Vector3(0, 0, 135);
            dir = new Vector3(pos.x - offset, pos.y - offset, pos.z);
        }
        else if (dire == Direction.FACE_TOP)
        {
            angles = new Vector3(0, 0, 180);
            dir = new Vector3(pos.x, pos.y - offset, pos.z);
        }
        else if (dire == Direction.FACE_TOP_LEFT)
        {
            angles = new Vector3(0, 0, 225);
            dir = new Vector3(pos.x + offset, pos.y - offset, pos.z);
        }
        else if (dire == Direction.FACE_LEFT)
        {
            angles = new Vector3(0, 0, 270);
            dir = new Vector3(pos.x + offset, pos.y, pos.z);
        }
        else if (dire == Direction.FACE_BOTTOM_LEFT)
        {
            angles = new Vector3(0, 0, 315);
            dir = new Vector3(pos.x + offset, pos.y + offset, pos.z);
        }
        // Rotate adds to the current rotation, so the table angle is the final angle only if the
        // indicator starts unrotated. For FACE_DEFAULT, angles still holds the current Euler
        // angles, and dir equals pos.
        this.transform.Rotate(angles);
                
        //位移上下移动
        Sequence se = DOTween.Sequence();
        // One cycle takes 0.5 seconds: 0.25 to dir, which lies 0.1 away on the side opposite the
        // facing, and 0.25 back to pos; SetLoops(-1) repeats it indefinitely.
        se.Append(this.transform.DOMove(dir, times));
        se.Append(this.transform.DOMove(pos, times));
        se.Play().SetLoops(-1);
    }
}
