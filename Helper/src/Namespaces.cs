// 被 using 引用、但其中没有本工程用到的类的命名空间（空命名空间不会出现在其它程序集中）
namespace NDictEngine { }
namespace SDictEngine { }
