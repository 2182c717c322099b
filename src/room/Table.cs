using System.Collections;
using math;

namespace room.model
{
    /// <summary>
    /// The balls of the current table. onTableBalls[i] is the ball numbered BALLS_ARRAY[i], and
    /// BALLS_ARRAY lists 0..BALLS_COUNT-1, so the list is indexed by ball number. The game mode sets
    /// BALLS_COUNT, BALLS_ARRAY and TRIANGLE_MATRIX before initBalls.
    /// </summary>
    public class Table
    {
        public static readonly int[] BALLS_ARRAY_ONLINE = new int[] {
            0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 };
        public static readonly int[] BALLS_ARRAY_SINGLE = new int[] {
            0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15,
            16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30 };
        /// <summary>
        /// The rack, one row of ball numbers per line from the apex at BALL_LAYOUT_START_POS
        /// towards +x; 0 marks an empty place. The 8 sits in the middle of the third row and the
        /// back corners hold one solid and one stripe.
        /// </summary>
        public static readonly int[,] TRIANGLE_MATRIX_ONLINE = new int[,] {
            { 1, 0, 0, 0, 0 },
            { 9, 2, 0, 0, 0 },
            { 10, 8, 3, 0, 0 },
            { 11, 7, 14, 4, 0 },
            { 5, 13, 15, 6, 12 } };
        /// <summary>
        /// Challenge levels place their balls themselves; before that the first 15 stand in the
        /// usual rack and the others wait off the table.
        /// </summary>
        public static readonly int[,] TRIANGLE_MATRIX_SINGLE = TRIANGLE_MATRIX_ONLINE;

        public static int BALLS_COUNT = 16;
        public static int[] BALLS_ARRAY = BALLS_ARRAY_ONLINE;
        public static int[,] TRIANGLE_MATRIX = TRIANGLE_MATRIX_ONLINE;

        public static ArrayList onTableBalls = new ArrayList();
        /// <summary>The cue ball, the one the cue strikes.</summary>
        public static LogicalBall guideBall;
        public static bool hasBallMoveOnTable;

        /// <summary>Rack balls stand this far apart beyond touching, so each contact has its own moment.</summary>
        private const double RACK_GAP = 0.02;
        private static Table table;

        public static Table instanse()
        {
            if (table == null)
            {
                table = new Table();
            }
            return table;
        }

        /// <summary>
        /// Builds the balls for the current BALLS_COUNT and racks them.
        /// </summary>
        public void initBalls()
        {
            onTableBalls = new ArrayList();
            for (int i = 0; i < BALLS_COUNT; i++)
            {
                onTableBalls.Add(new LogicalBall(BALLS_ARRAY[i]));
            }
            guideBall = (LogicalBall)onTableBalls[0];
            replay();
        }

        /// <summary>
        /// Puts every ball back at rest in its starting place: the cue ball on WHITE_POS, the
        /// rack from TRIANGLE_MATRIX, and any other ball off the table.
        /// </summary>
        public static void replay()
        {
            double d = Config.BALL_RADIUS * 2 + RACK_GAP;
            double rowStep = d * System.Math.Sqrt(3) / 2;
            Number2D apex = Config.BALL_LAYOUT_START_POS;
            foreach (LogicalBall ball in onTableBalls)
            {
                ball.init();
                ball.state = LogicalBall.nSTATE_OUTSIDE_TABLE;
                ball.position = new Number2D(10000, 10000);
                ball.rotX = ball.rotY = ball.rotZ = 0;
                ball.rotW = 1;
                if (ball.number == 0)
                {
                    ball.state = LogicalBall.nSTATE_IN_PLAY;
                    ball.position = new Number2D(Config.WHITE_POS.x, Config.WHITE_POS.y);
                }
            }
            for (int row = 0; row < TRIANGLE_MATRIX.GetLength(0); row++)
            {
                for (int col = 0; col < TRIANGLE_MATRIX.GetLength(1); col++)
                {
                    int number = TRIANGLE_MATRIX[row, col];
                    if (number <= 0 || number >= onTableBalls.Count)
                        continue;
                    LogicalBall ball = (LogicalBall)onTableBalls[number];
                    ball.state = LogicalBall.nSTATE_IN_PLAY;
                    ball.position = new Number2D(apex.x + row * rowStep, apex.y + (col - row / 2.0) * d);
                }
            }
        }
    }
}
