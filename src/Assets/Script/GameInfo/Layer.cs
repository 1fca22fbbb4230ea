using UnityEngine;
/// <summary>
/// These are Unity layer indices, so each value must stay within 0 to 31 and match the project's
/// layer setup. 23 is not assigned here.
/// </summary>
public class Layer
{
    public static int UI = 5;//界面
    public static int end = 9;//终点
    public static int obstacle = 10;//障碍物
    public static int alivedown = 11;//生存1模式
    public static int player = 12;//玩家
    public static int diamond = 13;//丰收金钱
    public static int basketball = 14;//篮球
    public static int football = 15;//足球
    public static int jiguangdeng = 16;//激光灯
    public static int dajumpUp = 17;//大跳板
    public static int coin = 18;//金币
    public static int autojump = 19;//自动跳的方块
    public static int endJump = 20;//跳跃终点方块
    public static int deathdown = 21;//死亡模式
    public static int dajumpDown = 22;//大跳板地面
    public static int noPass = 24;//不能及格，下一关与前一关出生点一样
    public static int speedUp = 25;//弹簧模式加速
    public static int prop = 26;//道具
    public static int greenBall = 27;//绿球无敌
    public static int redBall = 28;//红球无敌
    public static int yellowBall = 29;//黄球无敌
    public static int jiasudai = 30;//加速带
    public static int niba = 31;//泥坝
}
