/// <summary>
/// Moves a status code, a liveness value, a list of integer box entries, a level value and a list
/// of task entries to and from the message stream. Read and Write follow the same order, which
/// differs from the declaration order: the task list travels last, after maplv.
/// </summary>
public class GC_DailyTaskShowInfo_Msg {
	public int feedback ;
	public System.Collections.Generic.List<DailyTaskInfo> dailyTaskList = new System.Collections.Generic.List<DailyTaskInfo>();
	public int liveness ;
	public System.Collections.Generic.List<int> livenessBoxs = new System.Collections.Generic.List<int>();
	public int maplv ;
	public short optionalSize ;
	public byte[] optionalData ;

	public GC_DailyTaskShowInfo_Msg() {
	}

	public void Read( MsgReader reader ) {
		feedback = reader.readInt();
		liveness = reader.readInt();
		{
			int i;
			// Each list is a count followed by that many entries. A count of zero or less adds
			// nothing, and entries are appended to whatever the list already holds.
			int _livenessBoxsCount = reader.readInt();
			for( i = 0; i < _livenessBoxsCount; i++ ) {
				livenessBoxs.Add( reader.readInt() );
			}
		}
		maplv = reader.readInt();
		{
			int i;
			int _dailyTaskListCount = reader.readInt();
			for( i = 0; i < _dailyTaskListCount; i++ ) {
				DailyTaskInfo value = new DailyTaskInfo();
				value.Read( reader );
				dailyTaskList.Add( value );
			}
		}
		// A size of zero or less reads no bytes and leaves optionalData unchanged.
		optionalSize = reader.readShort();
		if( optionalSize > 0 ) {
			optionalData = reader.readBytes( optionalSize );
		}
	}

	public void Write( MsgWriter writer ) {
		writer.writeInt( feedback );
		writer.writeInt( liveness );
		{
			int i;
			int _livenessBoxsCount = livenessBoxs.Count;
			writer.writeInt( _livenessBoxsCount );
			for( i = 0; i < _livenessBoxsCount; i++ ) {
				writer.writeInt( livenessBoxs[i] );
			}
		}
		writer.writeInt( maplv );
		{
			int i;
			int _dailyTaskListCount = dailyTaskList.Count;
			writer.writeInt( _dailyTaskListCount );
			for( i = 0; i < _dailyTaskListCount; i++ ) {
				dailyTaskList[i].Write( writer );
			}
		}
		if( optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize ) {
			writer.writeShort( 0 );
		} else {
  			writer.writeShort( optionalSize );
    		writer.writeBytes( optionalData );
		}
	}
}
