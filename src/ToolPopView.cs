/*
 * Base for tool pop-ups; isSuccess returns false unless a subclass overrides it.
 */
using UnityEngine;
/*
	点击工具弹出框基类
 */
public class ToolPopView : PopView {

    /*
		返回点击工具是否成功
		可以写在工具控制器中
	*/
    public virtual bool isSuccess()
    {
        return false;
    }
}
