/*
 * Holds the 376.2 AFN codes and Fn numbers as constants. Each *_CMD class carries one AFN byte,
 * and the matching class without the suffix lists the Fn values used under that code.
 */
namespace MeterReading.帧格式
{
    /// <summary>
    /// 376.2 应用功能码AFN 与 信息类标识Fn(Fn为序号, F12 = 12), 供 ProtocolAnalysis.Analysis376_2 的 case 使用
    /// </summary>
    public static class AFN00H_CMD { public const int AFN = 0x00; }
    /// <summary>
    /// Each Fn constant equals its own number, so a case label reads directly as the Fn index.
    /// </summary>
    public static class AFN00H { public const int F1 = 1, F2 = 2; }

    /// <summary>
    /// AFN02H has only its code, and no Fn class is defined for it.
    /// </summary>
    public static class AFN02H_CMD { public const int AFN = 0x02; }

    public static class AFN03H_CMD { public const int AFN = 0x03; }
    public static class AFN03H
    {
        /// <summary>
        /// Only the listed Fn values exist, and F13 to F15 are absent, so a new case needs its
        /// constant added here first.
        /// </summary>
        public const int F1 = 1, F2 = 2, F3 = 3, F4 = 4, F5 = 5, F6 = 6, F7 = 7, F8 = 8, F9 = 9, F10 = 10, F11 = 11, F12 = 12,
            F16 = 16, F17 = 17, F18 = 18, F100 = 100;
    }

    public static class AFN06H_CMD { public const int AFN = 0x06; }
    public static class AFN06H { public const int F1 = 1, F2 = 2, F3 = 3, F4 = 4, F5 = 5; }

    public static class AFN10H_CMD { public const int AFN = 0x10; }
    public static class AFN10H
    {
        public const int F1 = 1, F2 = 2, F3 = 3, F4 = 4, F5 = 5, F6 = 6, F7 = 7, F9 = 9, F20 = 20, F21 = 21, F31 = 31, F40 = 40,
            F100 = 100, F101 = 101, F104 = 104, F111 = 111, F112 = 112;
    }

    public static class AFN13H_CMD { public const int AFN = 0x13; }
    public static class AFN13H { public const int F1 = 1; }

    public static class AFN14H_CMD { public const int AFN = 0x14; }
    public static class AFN14H { public const int F1 = 1, F2 = 2, F3 = 3, F4 = 4; }

    public static class AFN15H_CMD { public const int AFN = 0x15; }
    public static class AFN15H { public const int F1 = 1; }

    public static class AFNF1H_CMD { public const int AFN = 0xF1; }
    public static class AFNF1H { public const int F1 = 1; }

    public static class AFNF3H_CMD { public const int AFN = 0xF3; }
    public static class AFNF3H { public const int F48 = 48; }
}
