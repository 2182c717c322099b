/*
 * Holds fixed table geometry as static readonly values, all in one coordinate space centred on the
 * table middle, plus a two-point segment type. If Rectangle takes origin, width and height,
 * TABLE_RECT spans x from -305 to 305 and y from -152 to 152. The pocket, outline and start values
 * are all placed against those edges.
 */
using math;

namespace room {
    namespace model {
        public class Config {
            /// <summary>
            /// Six {x, y} rows. The four corner rows sit a few units outside the rectangle (first
            /// row: -310, -158), and the last two lie on x = 0 at y = 169 and -169.
            /// </summary>
            public static readonly int[,] POCKET_POS = new int[,] {
                    {-305 - 5, -152 - 6},
                    {305 + 5, -152 - 6},

                    {-305 - 5, 152 + 7},
                    {305 + 5, 152 + 7},

                    {0, 152 + 17},
                    {0, -152 - 17}
                };
            /// <summary>
            /// Row by row these follow the sign pattern of POCKET_POS but lie inside the rectangle,
            /// e.g. -250, -98 for the first row.
            /// </summary>
            public static readonly int[,] POCKET_DROP_POS = new int[,] {
                    {-305 + 55, -152 + 54},
                    {305 - 55, -152 + 54},

                    {-305 + 55, 152 - 53},
                    {305 - 55, 152 - 53},

                    {0, 152 - 43},
                    {0, -152 + 43}
                };
            public static readonly Number2D BALL_LAYOUT_START_POS = new Number2D(120.0, 0);
            public static readonly Number2D BALL_LAYOUT_START_POS_ENTER = new Number2D(180.0, 0);
            public static readonly Number2D WHITE_POS = new Number2D(-175.0, 0);
            public static readonly Number2D WHITE_POS_ENTER = new Number2D(0, 0);
            public static readonly Rectangle TABLE_RECT = new Rectangle(-305, -152, 610, 304);
            /// <summary>
            /// 24 points in six groups of four, each group outlining one pocket opening, listed in
            /// order around the rectangle border.
            /// </summary>
            public static readonly int[,] TABLE_POINTS = new int[,] {
                    { -280, -152 },
					{ -308, -185 },
					{ -335, -162 },
					{ -305, -130 },

					{ -305, 130 },
					{ -335, 162 },
					{ -308, 185 },
					{ -280, 152 },

					{ -20, 152 },
					{ -13, 187 },
					{ 15, 187 },
					{ 22, 152 },

					{ 280, 152 },
					{ 311, 185 },
					{ 337, 158 },
					{ 305, 129 },

					{ 305, -129 },
					{ 337, -158 },
					{ 311, -185 },
					{ 280, -152 },

					{ 22, -152 },
					{ 15, -187 },
					{ -13, -187 },
					{ -20, -152 },
                };
            /// <summary>
            /// 28 points: the corner groups keep four points and the middle groups grow to six,
            /// with the inner points moved in to y = ±72 instead of the border.
            /// </summary>
            public static readonly int[,] TABLE_POINTS2 = new int[,]
            {
                    { -205, -72},
					{ -308, -185 },
					{ -335, -162 },
					{ -238, -50 },

					{ -238, 50},
					{ -335, 162 },
					{ -308, 185 },
					{ -205, 72 },

					{ -20, 72 },
					{ -20, 152  },
					{ -13, 187 },
					{ 15, 187 },
					{ 22, 152 },
					{ 22, 72 },

					{ 200, 72 },
					{ 311, 185 },
					{ 337, 158 },
					{ 238, 49 },

					{ 238, -49 },
					{ 337, -158 },
					{ 311, -185 },
					{ 200, -72 },

					{ 22, -72 },
					{ 22, -152 },
					{ 15, -187 },
					{ -13, -187 },
					{ -20, -152 },
					{ -20, -72 },
            };
            public static readonly float BALL_RADIUS = 10f;
            /// <summary>
            /// Same origin and height as TABLE_RECT with width 140, so it covers x from -305 to
            /// -165 and contains WHITE_POS. BALL_RADIUS must stay declared above this line, because
            /// static fields initialise in text order.
            /// </summary>
            public static readonly Rectangle TABLE_START_RECT = new Rectangle(-305, -152, 130f + BALL_RADIUS, 304);
            public static readonly int HOLE_RADIUS = 18;
        }
        public class Edge {
            public math.Number2D start;
            public math.Number2D end;
            /// <summary>
            /// Both points start at the origin, so an Edge is a zero-length segment until setStart
            /// and setEnd are called.
            /// </summary>
            public Edge() {
                start = new Number2D(0, 0);
                end = new Number2D(0, 0);
            }
            public void setStart(double x, double y) {
                start.x = x;
                start.y = y;
            }

            public void setEnd(double x, double y) {
                end.x = x;
                end.y = y;
            }
        }
    }
}
