/// <summary>
/// Moves a status code, a state value and a list of activity state entries to and from the message
/// stream, with Read and Write walking the same order.
/// </summary>
public class GC_DayRechargeActivity_Msg {
	public int feedback ;
	public int state ;
	public System.Collections.Generic.List<ActivityStateBean> stateList = new System.Collections.Generic.List<ActivityStateBean>();
	public short optionalSize ;
	public byte[] optionalData ;

	public GC_DayRechargeActivity_Msg() {
	}

	public void Read( MsgReader reader ) {
		feedback = reader.readInt();
		state = reader.readInt();
		{
			int i;
			int _stateListCount = reader.readInt();
			for( i = 0; i < _stateListCount; i++ ) {
				// Each entry is created here and reads its own fields, so the entries' layout is
				// decided by ActivityStateBean.
				ActivityStateBean value = new ActivityStateBean();
				value.Read( reader );
				stateList.Add( value );
			}
		}
		optionalSize = reader.readShort();
		if( optionalSize > 0 ) {
			optionalData = reader.readBytes( optionalSize );
		}
	}

	public void Write( MsgWriter writer ) {
		writer.writeInt( feedback );
		writer.writeInt( state );
		{
			int i;
			int _stateListCount = stateList.Count;
			writer.writeInt( _stateListCount );
			for( i = 0; i < _stateListCount; i++ ) {
				stateList[i].Write( writer );
			}
		}
		// Zero, missing or mismatched trailer data is written as a bare size of 0.
		if( optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize ) {
			writer.writeShort( 0 );
		} else {
  			writer.writeShort( optionalSize );
    		writer.writeBytes( optionalData );
		}
	}
}
