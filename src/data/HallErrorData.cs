namespace data{
	//   大厅中很多接口返回的错误信息
	public struct HallErrorData{
		// 错误标记  1 -  113 未知错误 未定义返回的错误
		public int error1;
		// 错误标记  1 -  113 未知错误 未定义返回的错误
		public int error2;
	}
}
